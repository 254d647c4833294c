/*
 * Builds a grid of reward rows at scene start. It hides the template, clones it once per reward
 * count for the configured reward type, gives each clone its index and then repositions the grid.
 */
using UnityEngine;

public class ArenaRewardDataFactory : MonoBehaviour
{
    public ERewardType RewardType;
    public GameObject TemplateObject;

	void Start()
    {
        //  close template
        TemplateObject.SetActive(false);
        // The count is read once before the loop, so a count of 3 produces exactly three clones.
        for (int index = 0, count = GetCount(); index < count; index++)
        {
            // Index is set before the clone is activated, so the RewardData.Start on each clone
            // reads its own index.
            GameObject dataObject = NGUITools.AddChild(gameObject, TemplateObject);
            RewardData data = dataObject.GetComponent<RewardData>();
            data.Index = index;
            // The format pads to two digits: index 4 gives Item_04 and index 12 gives Item_12.
            dataObject.name = string.Format("Item_{0:00}", index);
            dataObject.SetActive(true);
        }

        UIGrid tempGrid = GetComponent<UIGrid>();
        tempGrid.Reposition();
	}

    int GetCount()
    {
        if (RewardType == ERewardType.ERT_ARENA_REWARD)
        {
            return ArenaDataBridge.GetInstance().GetCardRewardCount();
        }
        else if (RewardType == ERewardType.ERT_FORGE_REWARD)
        {
            return ArenaDataBridge.GetInstance().GetForgeRewardCount();
        }
        else if (RewardType == ERewardType.ERT_INCOME_REWARD)
        {
            return ArenaDataBridge.GetInstance().GetIncomeRewardCount();
        }
        // Types without a count query here, such as ERT_RICH_REWARD, fall back to a fixed ten
        // rows.
        return 10;
    }
}
