/// <summary>
/// Display strings for a forge target weapon, plus a round score with a refresh flag.
/// </summary>
public class ForgeTargetWeapon
{
	public string SpriteName;
	public string WeaponName;
	public string Requirement;
	public string Rank;
	public string Score; 
}

public class ForgeRound 
{
	public string Score;
	public bool Refresh = false;
}
