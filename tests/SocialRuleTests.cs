// The rule the social jobs rest on, called on the game's class directly: the client's one-shot friend-list
// refetch flag.
using Xunit;

public class SocialRuleTests
{
    // The friend list is fetched on the first check, then once for any number of requests made between two checks.
    [Fact]
    public void FriendListRefetchFlagIsOneShot()
    {
        SocialUI.NeedSocialListAPI();
        Assert.True(SocialUI.CheckSocialListAPIFlag());
        Assert.False(SocialUI.CheckSocialListAPIFlag());
        SocialUI.NeedSocialListAPI();
        SocialUI.NeedSocialListAPI();
        Assert.True(SocialUI.CheckSocialListAPIFlag());
        Assert.False(SocialUI.CheckSocialListAPIFlag());
    }
}
