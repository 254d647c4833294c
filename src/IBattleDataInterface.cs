using UnityEngine;

public interface IBattleDataInterface
{
    /// <summary>
    /// role is my or enemy。
    /// index is role's battle number(ex:0~2)。
    /// LunchIndex is battle's skill number(ex:0~4)。
    /// </summary>
    uint GetSingleSkillCount(int BattleIndex);
    SkillEffect GetSingleSkillEffect(int BattleIndex, int LunchIndex);

    uint GetMultiSkillCount();
    SkillEffect GetMultiSkillEffect(int Index);

    uint GetWeaponID(bool IsMyBrave, int Index);

    ECardGrade GetCardGrade(bool IsMyCard, int Index);

    uint GetCardNpcID(bool IsMyCard, int Index);

    uint GetCardLv(bool IsMyCard, int Index);

    bool IsWinBattle(int Index);

    // 武器戦闘エフェクト取得
    BattleBase GetWeaponBattleEffect(bool MyCard, int Index);

    BattleReward GetBattleReward(int Index);

    int GetSkillState(int Index);
    string GetSkillStateSpriteName(int Index);
}
