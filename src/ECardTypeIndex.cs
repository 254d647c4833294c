/// <summary>
/// Card type (CardNPCTemplate.Type) of the three brave kinds, named by their leading stat; the
/// value picks the card frame (BraveSystem.GetBraveBGFrameColorPic).
/// </summary>
public enum ECardTypeIndex
{
    ECTI_STR = 0,   // 力
    ECTI_VIT,       // 体
    ECTI_AGI,       // 速
};
