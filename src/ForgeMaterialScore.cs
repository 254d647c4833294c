/*
 * Draws one quality row of the forge screen as layered rows of star sprites plus a label. Update
 * compares the stage's quality value, selected material and NPC ID with cached copies, and
 * rebuilds only when one of them changes. A rebuild destroys every star spawned before. It then
 * draws the NPC requirement as background stars, the current score, a preview of the score plus
 * the selected material's result, and white layers for the part above 50. Each 10 points make one
 * star, and each layer is capped at 50 points, which is five stars.
 */
using UnityEngine;
using System.Collections.Generic;

public class ForgeMaterialScore : MonoBehaviour
{
    public EForgeQualityType Type = EForgeQualityType.EFQT_DESTRUCTIVE;
    /// <summary>
    /// This cache starts at -1 along with m_NpcID and m_CurrentSelect, so the first Update rebuilds
    /// unless the stage reports -1 for all three.
    /// </summary>
    public int m_Score = -1;
    public GameObject StarBG;
    public GameObject StarHalfBG;
    public GameObject StarCurrent;
    public GameObject StarRequire;
    public GameObject StarCurrentHighScore;
    public GameObject StarRequireHighScore;
    public UILabel ScoreLabel;
    public Vector3 StarInitPosition = Vector3.zero;
    public Vector3 StarSize = Vector3.zero;
    int m_NpcID = -1;
    int m_CurrentSelect = -1;
    /// <summary>
    /// Every spawned star goes in here so the next rebuild can destroy it.
    /// </summary>
    List<GameObject> StarObjectList = new List<GameObject>();
    void Start()
    {
        // The star templates are found by name among the parent's children, replacing any
        // inspector values; StarCurrentHighScore comes from the child named StarCurrentWhite.
        StarBG = transform.parent.FindChild("StarBG").gameObject;
        StarHalfBG = transform.parent.FindChild("StarHalfBG").gameObject;
        StarCurrent = transform.parent.FindChild("StarCurrent").gameObject;
        StarRequire = transform.parent.FindChild("StarRequire").gameObject;
        StarCurrentHighScore = transform.parent.FindChild("StarCurrentWhite").gameObject;
        StarRequireHighScore = transform.parent.FindChild("StarRequireHighScore").gameObject;
        ScoreLabel = UIHelper.GetChildComponentWithName<UILabel>(gameObject, "Label");
    }
    void Update()
    {
        if (m_Score != ForgeStage.GetInstance().GetForger().GetQuality(Type).Value ||
            m_CurrentSelect != ForgeStage.GetInstance().GetCurrentSelectMaterial() ||
            m_NpcID != ForgeStage.GetInstance().NpcID)
        {
            m_NpcID = ForgeStage.GetInstance().NpcID;
            m_CurrentSelect = ForgeStage.GetInstance().GetCurrentSelectMaterial();
            m_Score = ForgeStage.GetInstance().GetForger().GetQuality(Type).Value;
            UpdateScore();
        }
    }
    string GetScoreString()
    {
        // With a positive requirement the text reads score over requirement, for example
        // "[FFFFFF]30[-] / 40" in NGUI color markup; otherwise it shows only the score.
        if (ForgeStage.GetInstance().GetNpcRequireQuality(Type) > 0)
        {
            return "[FFFFFF]" + m_Score.ToString() +
                 "[-] / " + (ForgeStage.GetInstance().GetNpcRequireQuality(Type)).ToString();
        }
        return "[004040]" + m_Score.ToString() +"[-]";
    }
    /// <summary>
    /// Example: Score 35 gives three full stars at steps 0 to 2, and because 35 / 5 = 7 is odd, a
    /// half star at step 3.
    /// </summary>
    void GenerateStarBG(GameObject StarTemplate, GameObject HalfStarTemplate, uint Score)
    {
        uint StarCount = Score / 10;
        if (StarTemplate != null)
        {
            for (uint i = 0; i < StarCount; i++)
            {
                GameObject Star = Instantiate(StarTemplate) as GameObject;
                Star.transform.parent = gameObject.transform;
                // Star i is placed at StarInitPosition plus i times StarSize, so StarSize is the
                // offset between neighbouring stars.
                Star.transform.localPosition = StarInitPosition + StarSize * i;
                Star.transform.localScale = Vector3.one;
                StarObjectList.Add(Star);
            }
        }
        if (HalfStarTemplate != null && (Score / 5) % 2 == 1)
        {
            GameObject HalfStar = Instantiate(HalfStarTemplate) as GameObject;
            HalfStar.transform.parent = gameObject.transform;
            HalfStar.transform.localPosition = StarInitPosition + StarSize * StarCount;
            HalfStar.transform.localScale = Vector3.one;
            StarObjectList.Add(HalfStar);
        }
    }
    void GenerateStar(GameObject StarTemplate, uint Score)
    {
        // Example: Score 37 gives three full stars, then a fourth star filled to 0.7 at alpha 0.8
        // for the remaining 7 points.
        uint StarCount = Score / 10;
        if (StarTemplate != null)
        {
            for (uint i = 0; i < StarCount; i++)
            {
                GameObject Star = Instantiate(StarTemplate) as GameObject;
                Star.transform.parent = gameObject.transform;
                Star.transform.localPosition = StarInitPosition + StarSize * i;
                Star.transform.localScale = Vector3.one;
                StarObjectList.Add(Star);
                TweenPosition _TweenPosition = Star.GetComponent<TweenPosition>();
                if (_TweenPosition)
                {
                    float _Backup = _TweenPosition.delay;
                    // Each star's tween starts 0.1 s after the previous one and slides in from one
                    // step further along, so the row fills in one star at a time.
                    _TweenPosition.delay += i * 0.1f;
                    _TweenPosition.from = Star.transform.localPosition + StarSize;
                    _TweenPosition.to = Star.transform.localPosition;
                    _TweenPosition.PlayForward();
                    QuamezoPlayAnimation _PlayAnimation = Star.GetComponent<QuamezoPlayAnimation>();
                    if (_PlayAnimation)
                    {
                        // When an animation component is present, the star starts at zero scale
                        // and its animation waits for the same staggered delay as the tween.
                        Star.transform.localScale = Vector3.zero;
                        _PlayAnimation.m_WaitTimeToPlay = _Backup + i * 0.1f;
                    }
                }
            }
        }
        uint RestStar = Score - StarCount * 10;
        if (RestStar > 0)
        {
            GameObject Star = Instantiate(StarTemplate) as GameObject;
            Star.transform.parent = gameObject.transform;
            Star.transform.localPosition = StarInitPosition + StarSize * StarCount;
            Star.transform.localScale = Vector3.one;
            Star.GetComponent<UISprite>().fillAmount = (float)RestStar/10.0f;
            Star.GetComponent<UISprite>().alpha = 0.8f;
            StarObjectList.Add(Star);
            TweenPosition _TweenPosition = Star.GetComponent<TweenPosition>();
            if (_TweenPosition)
            {
                float _Backup = _TweenPosition.delay;
                _TweenPosition.delay += StarCount * 0.1f;
                _TweenPosition.from = Star.transform.localPosition + StarSize;
                _TweenPosition.to = Star.transform.localPosition;
                _TweenPosition.PlayForward();
                QuamezoPlayAnimation _PlayAnimation = Star.GetComponent<QuamezoPlayAnimation>();
                if (_PlayAnimation)
                {
                    Star.transform.localScale = Vector3.zero;
                    _PlayAnimation.m_WaitTimeToPlay = _Backup + StarCount * 0.1f;
                }
            }
        }
    }
    void ClearStarList()
    {
        for (int i = 0; i < StarObjectList.Count; i++)
        {
            Destroy(StarObjectList[i]);
        }
        StarObjectList.Clear();
    }
    void UpdateScore()
    {
            // The selected material's result for this quality; zero leaves the label empty.
            int _CurrentResult = ForgeStage.GetInstance().GetCurrentSelectMaterialResult().GetQualityValue(Type);
            if (_CurrentResult == 0)
            {
                ScoreLabel.text =string.Empty;
            }
            else       
            {
                ScoreLabel.text =  QuamezoHelper.GetNumString(_CurrentResult);
            }
        
        ClearStarList();
        

        // Background stars show the NPC's required value, with a half star for each odd multiple
        // of 5.
        GenerateStarBG(StarBG, StarHalfBG, ForgeStage.GetInstance().GetNpcRequireQuality(Type));

        //--半透白星
        int _CurrentHighScore = m_Score - 50;
        if (_CurrentHighScore > 50)
        {
            _CurrentHighScore = 50;
        }
        // The part of the previewed score above 50; for example, 40 + 25 - 50 = 15, which is one
        // full star and one half-filled star.
        int _RequireHighScore = m_Score + _CurrentResult - 50;


        // The base layer is capped at 50 points, so a score of 70 still draws five stars here.
        int _TempCurrentScore = m_Score;
        if (_TempCurrentScore > 50)
        {
            _TempCurrentScore = 50;
        }
        GenerateStar(StarCurrent, (uint)_TempCurrentScore);


        // The preview layer appears only when the selected material adds a positive amount; 30 +
        // 15 = 45 gives four stars and a half-filled fifth.
        if (_CurrentResult > 0)
        {
                int _RequireScore = m_Score + _CurrentResult;
                if (_RequireScore > 50)
                {
                    _RequireScore = 50;
                }
                GenerateStar(StarRequire, (uint)_RequireScore);
        }

        

        // Layers above 50 are drawn only when there is some overflow, each capped at five stars.
        if (_RequireHighScore > 0)
        {
            if (_RequireHighScore > 50)
            {
                _RequireHighScore = 50;
            }
            GenerateStar(StarRequireHighScore, (uint)_RequireHighScore);
        }

        if (_CurrentHighScore > 0)
        {
            if (_CurrentHighScore > 50)
            {
                _CurrentHighScore = 50;
            }
            GenerateStar(StarCurrentHighScore, (uint)_CurrentHighScore);  
        }
    }
}
