/*
 * Fills the current arena score panel. Once at start it copies rank, rank percent, score and up to
 * three reward icons from ArenaDataBridge. Every frame it rewrites the countdown to the card race
 * end.
 */
using UnityEngine;

public class ArenaCurrentScoreData : MonoBehaviour
{
    public UILabel Rank;
    public UILabel RankPercent;
    public UILabel Score;
    public UILabel TimeUp;
    public UISprite Reward1Sprite;
    public UILabel Reward1Count;
    public UISprite Reward2Sprite;
    public UILabel Reward2Count;
    public UISprite Reward3Sprite;
    public UILabel Reward3Count;

    /// <summary>
    /// Scale applied after MakePixelPerfect, so reward icons show at 45 percent of their native
    /// sprite size.
    /// </summary>
    Vector3 SPRITE_SCALE = new Vector3(0.45f, 0.45f, 1f);

    void Start()
    {
        UpdateScore();
    }

    void Update()
    {
        UpdateTime();
    }

    //更新图标
    private void UpdateSprite(UISprite RewardSprite, UILabel RewardLabel, string SprintName, uint Count)
    {
        // An empty sprite name hides icon and count; a zero count keeps the icon but leaves the
        // label blank.
        if (SprintName != string.Empty)
        {
            RewardSprite.enabled = true;
            RewardLabel.enabled = true;
            RewardSprite.spriteName = SprintName;
            RewardSprite.MakePixelPerfect();
            RewardSprite.transform.localScale = SPRITE_SCALE;
            RewardLabel.text = (Count > 0) ? Count.ToString() : string.Empty;
        }
        else
        {
            RewardSprite.enabled = false;
            RewardLabel.enabled = false;
        }
    }
    private void UpdateScore()
    {
        // Rank percent is wrapped in brackets below, so a value of 12 shows as (12%).
        ArenaCurrentScore CurrentScore = ArenaDataBridge.GetInstance().GetArenaCurrentScore();

        //Update Rank
        Rank.text = CurrentScore.Rank;

        //Update RankPercent
        RankPercent.text = "(" + CurrentScore.RankPercent + "%)";

        //Update score
        Score.text = CurrentScore.Score;

        //Update Rewards
        UpdateSprite(Reward1Sprite, Reward1Count, CurrentScore.Reward1Sprite, CurrentScore.Reward1Count);
        UpdateSprite(Reward2Sprite, Reward2Count, CurrentScore.Reward2Sprite, CurrentScore.Reward2Count);
        UpdateSprite(Reward3Sprite, Reward3Count, CurrentScore.Reward3Sprite, CurrentScore.Reward3Count);
    }

    private void UpdateTime()
    {
        System.TimeSpan CardRaceEndTime = GameClient.GetGameClient().GetCardRaceEndTime();
        // Zero or negative remaining time shows as 00:00:00.
        if (CardRaceEndTime.TotalSeconds > 0)
        {
            // Days are folded into the hour field so the countdown can pass 24 hours: 1 day 2 h 3
            // min 4 s shows as 26:03:04.
            TimeUp.text = string.Format("{0:00}:{1:00}:{2:00}", CardRaceEndTime.Hours + CardRaceEndTime.Days * 24, CardRaceEndTime.Minutes, CardRaceEndTime.Seconds);
        }
        else
        {
            TimeUp.text = "00:00:00";
        }
    }



}
