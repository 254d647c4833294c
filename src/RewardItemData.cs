/*
 * Builds the reward item list for a mission path from its table row. MissionRewardUIRequest reads
 * three item-and-count pairs from the mission path template and skips ids of 0 and ids with no
 * item template. Each remaining pair is wrapped in a RewardItemData and appended in the order
 * read.
 */
using System;
using System.Collections;
using EntityLibrary;

public class RewardItemData
{
    public EntityLibrary.ItemTemplate ItemTemp;
    public UInt32 Count;

    public RewardItemData(EntityLibrary.ItemTemplate ItemTable, UInt32 unCount)
    {
        // On a null template the error is only logged; the object is still created, with ItemTemp
        // null and Count 0.
        if (null == ItemTable)
        {
            UnityEngine.Debug.LogError("ItemTable == null");
            return;
        }

        this.ItemTemp = ItemTable;
        this.Count = unCount;

    }
}

public class MissionRewardUIRequest
{
	public ArrayList ItemDataArrayList = new ArrayList();

    public MissionRewardUIRequest(uint F_MissionPathID)
    {
        var _PathTable = EntityLibrary.TableManager.GetMissionPathTemplate(F_MissionPathID);
        // An unknown path id leaves the list empty rather than null, so RewardUI's data check
        // still passes.
        if (null == _PathTable)
        {
            UnityEngine.Debug.LogError("_PathTable == null, F_MissionPathID:" + F_MissionPathID);
            return;
        }

        // The three slots are added in order 1, 2, 3, which becomes display order; a zero count is
        // kept here and hidden when RewardUI draws.
        this.Add(_PathTable.RewardItem1, _PathTable.RewardNum1);
        this.Add(_PathTable.RewardItem2, _PathTable.RewardNum2);
        this.Add(_PathTable.RewardItem3, _PathTable.RewardNum3);
    }

    private void Add(uint _ItemID,uint _Count)
    {
        if (0 == _ItemID)
            return;

        ItemTemplate _ItemTable = EntityLibrary.TableManager.GetItemTemplate(_ItemID);
        if( null == _ItemTable )
        {
            UnityEngine.Debug.LogError("ItemTemplate is null, _ItemID:" + _ItemID);
            return;
        }

        RewardItemData _Data = new RewardItemData(_ItemTable, _Count);
        this.ItemDataArrayList.Add(_Data);
       
    }
}
