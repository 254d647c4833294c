// The rules the social and mail jobs rest on, called on the game's classes directly: the client's one-shot
// friend-list refetch flag, and the mail box's rows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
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

    // A mail row stays only while its mail is in the list and not expired: once a shown mail has expired, the next
    // refresh takes its row away, and the row of a mail claimed meanwhile as well.
    [Fact]
    public void MailRowsGoWithClaimedAndExpiredMails()
    {
        FieldInfo instance = typeof(GameClient).GetField("s_Instance", BindingFlags.NonPublic | BindingFlags.Static);
        object oldClient = instance.GetValue(null);
        GameClient client = new GameObject("GameClient").AddComponent<GameClient>();
        instance.SetValue(null, client);
        MailUI mail = new GameObject("MailUI").AddComponent<MailUI>();
        mail.m_MailUIGrid = new GameObject("m_MailUIGrid").AddComponent<UIGrid>();
        mail.m_MailUIGrid.transform.parent = mail.transform;
        mail.m_MailItemTemplate = new GameObject("m_MailItemTemplate").AddComponent<MailItemTemplate>();
        int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        APIResult.SystemMail claimed = new APIResult.SystemMail { Id = 1, Expired = now + 86400 };
        APIResult.SystemMail lapsing = new APIResult.SystemMail { Id = 3, Expired = now + 86400 };
        client.SystemMailList = new List<APIResult.SystemMail> { claimed, new APIResult.SystemMail { Id = 2, Expired = now + 86400 }, lapsing };
        typeof(MailUI).GetField("m_SystemMailList", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(mail, client.SystemMailList);
        MethodInfo refresh = typeof(MailUI).GetMethod("ReflashGridUI", BindingFlags.NonPublic | BindingFlags.Instance);
        try
        {
            refresh.Invoke(mail, null);
            Assert.Equal(3, mail.m_MailUIGrid.transform.childCount);
            lapsing.Expired = now - 60;
            client.SystemMailList.Remove(claimed);
            refresh.Invoke(mail, null);
            Assert.Equal(new[] { "2" }, Enumerable.Range(0, mail.m_MailUIGrid.transform.childCount).Select(i => mail.m_MailUIGrid.transform.GetChild(i).name));
        }
        finally
        {
            instance.SetValue(null, oldClient);
            UnityEngine.Object.DestroyImmediate(client.gameObject);
            UnityEngine.Object.DestroyImmediate(mail.gameObject);
        }
    }
}
