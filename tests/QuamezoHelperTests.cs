/*
 * Tests three helpers: the item-amount check, Unix timestamp conversion and preference encoding.
 * The item check needs shared state in place first: an item row and a string row in the static
 * tables, a client holding 3 gold, and a Main with a message box. It then reads the box's private
 * request field to see whether a message was shown.
 */
using System;
using System.Reflection;
using EntityLibrary;
using UnityEngine;
using Xunit;

public class QuamezoHelperTests
{
	/// <summary>
	/// Writes a private static field by name; it is used to install and later clear the singleton
	/// instances the helpers read.
	/// </summary>
	static void SetStatic(Type Owner, string Field, object Value)
	{
		Owner.GetField(Field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Value);
	}

	[Fact]
	public void ItemCheckRefusesAndShowsItsMessage()
	{
		// Item 2 (gold) as the tables have it, and the "not enough" text of the string table.
		TableManager.GetItemTemplateTable().AddData(2U, new ItemTemplate { ID = 2U, Type = (int)EItemType.EIT_SPECIAL_ITEM, Idx = "", Name = "Gem", Pic = "" });
		TableManager.GetStaticStringTable().AddData(9001U, new StaticString { Index = 9001U, Key = "WARNING_NO_ENOUGH", TraditionalText = "<1> is not enough", EnglishText = "<1> is not enough" });
		StringTranslator.OnInit();

		GameClient Client = new GameObject("GameClient").AddComponent<GameClient>();
		Client.PlayerInfoData = new APIResult.PlayerInfo();
		Client.PlayerInfoData.Gold = 3;
		SetStatic(typeof(GameClient), "s_Instance", Client);
		Main TheMain = new GameObject("Main").AddComponent<Main>();
		SetStatic(typeof(Main), "m_Instance", TheMain);
		TheMain.m_MessageBoxUI = new GameObject("MessageBoxUI").AddComponent<MessageBoxUI>();
		// The request field stays null until a message box is shown, so its value tells whether
		// the check displayed anything.
		FieldInfo Shown = typeof(MessageBoxUI).GetField("m_MessageBoxUIRequest", BindingFlags.NonPublic | BindingFlags.Instance);

		try
		{
			// With 3 gold held, asking for exactly 3 passes, so an equal amount counts as enough
			// and no message is set.
			Assert.True(QuamezoHelper.CheckItemIsEnoughAndShowErrorMsg(2U, 3));
			Assert.Null(Shown.GetValue(TheMain.m_MessageBoxUI));

			// Asking for 4 fails, and the shown text puts the item's name "Gem" in place of <1>.
			Assert.False(QuamezoHelper.CheckItemIsEnoughAndShowErrorMsg(2U, 4));
			MessageBoxUIRequest Request = (MessageBoxUIRequest)Shown.GetValue(TheMain.m_MessageBoxUI);
			Assert.Equal("Gem is not enough", Request.Content);
		}
		finally
		{
			// Clearing both singletons keeps later tests from reaching this test's client and
			// Main.
			SetStatic(typeof(GameClient), "s_Instance", null);
			SetStatic(typeof(Main), "m_Instance", null);
		}
	}

	[Fact]
	public void ServerTimestampBecomesLocalTime()
	{
		DateTime Time = QuamezoHelper.UnixTimeStampToDateTime(1700000000);
		Assert.Equal(DateTimeKind.Local, Time.Kind);
		Assert.Equal(DateTimeOffset.FromUnixTimeSeconds(1700000000).LocalDateTime, Time);
		Assert.Equal(new DateTime(2023, 11, 14, 22, 13, 20, DateTimeKind.Utc), Time.ToUniversalTime());
	}

	[Fact]
	public void PrefValueEncodesAndReadsBack()
	{
		// A forge material list as ForgeResultPrefs keeps it, and the counters PlayerPrefsHelper keeps.
		string Encoded = QuamezoHelper.Pref.EncodeString("4,0,7");
		// The encoded form holds no comma, yet the comma-separated list still decodes back
		// unchanged.
		Assert.DoesNotContain(",", Encoded);
		Assert.Equal("4,0,7", QuamezoHelper.Pref.DecodeString(Encoded));
		Assert.Equal(-12, QuamezoHelper.Pref.DecodeInt(QuamezoHelper.Pref.EncodeInt(-12)));
		// 4000000000 is above the int maximum, so this checks that the uint path keeps values an
		// int could not hold.
		Assert.Equal(4000000000U, QuamezoHelper.Pref.DecodeUint(QuamezoHelper.Pref.EncodeUint(4000000000U)));
	}
}
