/*
 * Unity component that checks every frame whether the table asset bundle loader has finished. Once
 * it has, it loads the NPCTemplate and Parameter tables, keeping a success flag for each table.
 */
using UnityEngine;

public class TestLoadTable : MonoBehaviour
{
    private bool _IsLoadingTableOK;
    private bool _IsLoadingParameterOK;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // A failed load leaves the flag false, so the load is retried and the error logged again
        // on every later frame until it succeeds.
        if (AssetBundleManager.GetInstance().GetTableAssetBundleLoader() != null &&
            AssetBundleManager.GetInstance().GetTableAssetBundleLoader().IsDone() == true &&
            _IsLoadingTableOK == false)
        {
            if (EntityLibrary.TableManager.LoadNPCTemplateTable(TableLoader.GetTableString("NPCTemplate")) == false)
            {
                Debug.LogError("TestLoadTable, LoadNPCTemplateTable fail");
            }
            else
            {
                _IsLoadingTableOK = true;

                Debug.Log("TestLoadTable, LoadBraveTemplateTable ok");
            }
        }

        // Runs independently of the NPC table result, since each table has its own flag.
        if (AssetBundleManager.GetInstance().GetTableAssetBundleLoader() != null &&
            AssetBundleManager.GetInstance().GetTableAssetBundleLoader().IsDone() == true &&
            _IsLoadingParameterOK == false)
        {
            if (EntityLibrary.TableManager.LoadParameterTable(TableLoader.GetTableString("Parameter")) == false)
            {
                Debug.LogError("TestLoadTable, LoadParameterTable fail");
            }
            else
            {
                _IsLoadingParameterOK = true;

                Debug.Log("TestLoadTable, LoadParameterTable ok");
            }
        }
    }
}
