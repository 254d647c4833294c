/*
 * Lays out one UI cell per forge step under this object, rebuilding when ForgeStage's count
 * changes. UpdateUI destroys the old cells, clones BodyUI ForgeCount − 1 times and EndUI once,
 * stepping each position by DeltaPos, and Update compares ForgeCount with Cells.Count each frame
 * to trigger a rebuild.
 */
using UnityEngine;
using System.Collections.Generic;

public class ForgeCountUI : MonoBehaviour 
{

    public GameObject BodyUI;           //樣板UI
    public GameObject EndUI;            //樣板UI
    public Vector3 InitPos = new Vector2();
    public Vector3 DeltaPos = new Vector2();

    public List<GameObject> Cells = new List<GameObject>();

	// Use this for initialization
	void Start () {
        UpdateUI();
	}

    private void UpdateUI()
    {
        if (BodyUI == null || EndUI== null)
            return;

        //先刪後建
        foreach (GameObject obj in Cells)
        {
            Destroy(obj);
        }
        Cells.Clear();
        int i = 0;
        // Body cells count down: with ForgeCount 3, i = 0 and 1 get ForgeIndex 2 and 1, and the
        // end cell lands at i = 2, at InitPos + 2 × DeltaPos, with ForgeIndex 0.
        for (; i < ForgeStage.GetInstance().ForgeCount -1 ; i++ )
        {
            GameObject cell = Instantiate(BodyUI) as GameObject;
            cell.transform.parent = this.gameObject.transform;
            cell.transform.localPosition = InitPos + DeltaPos * i;
            cell.transform.localScale = Vector3.one;
            Cells.Add(cell);
            cell.GetComponent<ForgeResultIcon>().ForgeIndex = ForgeStage.GetInstance().ForgeCount - i - 1;
        }
        GameObject end = Instantiate(EndUI) as GameObject;
        end.transform.parent = this.gameObject.transform;
        end.transform.localPosition = InitPos + DeltaPos * i;
        end.transform.localScale = Vector3.one;
        end.GetComponent<ForgeResultIcon>().ForgeIndex = 0;
        Cells.Add(end);
    }
	// Update is called once per frame
	void Update () 
    {
        if (ForgeStage.GetInstance().ForgeCount != Cells.Count)
        {
            UpdateUI();
        }
	}
}
