/*
 * Extends the battle stats with a card's identity and equipment. InitAttribute fills Att, Def and
 * Mag from that card's data, so CardID, Grade, Level and WeaponID must be set before it is called.
 */
using UnityEngine;
using EntityLibrary;

public class BattleUnit : BattleBase
{
    const string LOG_SCOPE = "BattleUnit:";

    public uint CardID;
    public uint Level;
    public uint Star;
    public ECardGrade Grade;
    public uint WeaponID;

    public CardNPCTemplate  CardTemp;

    public string BraveEye;

    /// <summary>
    /// 武器效果
    /// </summary>
    public BattleBase WeaponBattleEffect { get; set; }

    public void InitAttribute()
    {

        // Pads the ID to three digits, e.g. CardID 7 gives ImgBrave_007_Eye.
        BraveEye = string.Format("ImgBrave_{0:000}_Eye", CardID);
        _InitFightAttrib();

    }

    void _InitFightAttrib()
    {
        string functionName = LOG_SCOPE + "_InitFightAttrib:";
        // A CardID of 0 leaves CardTemp, Star and the stats as they were.
        if (CardID == 0)
        {
            return;
        }
        CardTemp = TableManager.GetCardNPCTemplate(CardID);
        if (CardTemp == null)
        {
            Debug.LogError(functionName + "CardTemp is null, id=" + CardID);
            return;
        }
        Star = CardTemp.Star;

        int iAtt = 0;
        int iDef = 0;
        int iMag = 0;
        // The helper's computed values overwrite the current stats rather than adding to them.
        QuamezoHelper.GetCardFightInfo(CardID, (int)Grade, (int)Level, WeaponID, out iAtt, out iDef, out iMag);
        Att = iAtt;
        Def = iDef;
        Mag = iMag;
    }
}
