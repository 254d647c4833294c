/// <summary>
/// Eagerly created shared instance holding an IsVisit flag and two uint friend identifiers, which
/// ClearResult sets back to false and zero.
/// </summary>
public class FriendVisitResultPrefs
{
    private static FriendVisitResultPrefs s_Instance = new FriendVisitResultPrefs();

    public bool IsVisit = false;
    public uint SocialFriendUID = 0;
    public uint SocialFriendBraveID = 0;

    public static FriendVisitResultPrefs GetInstance()
    {
        return s_Instance;
    }

    public void ClearResult()
    {
        IsVisit = false;
        SocialFriendUID = 0;
        SocialFriendBraveID = 0;
    }

}
