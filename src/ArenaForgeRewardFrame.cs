/*
 * Fills one reward row with up to three item slots and a rank label, using the public item ID,
 * count and rank fields. It draws only once, in Start, so those fields must be set before Start
 * runs. A slot whose item template is not found has its parent object hidden.
 */
using EntityLibrary;
using UnityEngine;

public class ArenaForgeRewardFrame : MonoBehaviour
{
    public UISprite RewardIcon1;
    public UISprite RewardIcon2;
    public UISprite RewardIcon3;

    public UILabel RewardCountLabel1;
    public UILabel RewardCountLabel2;
    public UILabel RewardCountLabel3;

    public UILabel RankLabel;

    public int ItemID1;
    public int ItemCount1;

    public int ItemID2;
    public int ItemCount2;

    public int ItemID3;
    public int ItemCount3;

    public string RankString = string.Empty;

    // Use this for initialization
    void Start()
    {
        UpdateUI();
    }

    private void UpdateUI()
    {
        UpdateSprite(RewardIcon1, RewardCountLabel1, ItemID1, ItemCount1);
        UpdateSprite(RewardIcon2, RewardCountLabel2, ItemID2, ItemCount2);
        UpdateSprite(RewardIcon3, RewardCountLabel3, ItemID3, ItemCount3);
    }

    private void UpdateSprite(UISprite RewardSprite, UILabel RewardCount, int ItemID, int ItemCount)
    {
        // The int ID is cast to uint, so a negative ID wraps to a very large value instead of
        // failing.
        ItemTemplate template = TableManager.GetItemTemplate((uint)ItemID);
        if (template == null)
        {            
            // The slot's parent is hidden, not just the sprite, so the slot's count label goes
            // with it.
            RewardSprite.gameObject.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            RewardSprite.gameObject.transform.parent.gameObject.SetActive(true);
            RewardSprite.spriteName = template.Pic;
            RewardSprite.MakePixelPerfect();
            RewardCount.text = ItemCount.ToString();
        }        

        // The rank label is written on every slot update, so all three calls set the same text.
        RankLabel.text = RankString;
    }
}
