/// <summary>
/// Zero-based slot of a card's skill: CardsData.Skill1 to Skill3.
/// </summary>
public enum ECardSkillIndex
{
    ECSI_1 = 0,     // Skill1
    ECSI_2,         // Skill2
    ECSI_3,         // Skill3
};
