using System;
using System.Collections.Generic;
using System.Reflection;
using EntityLibrary;
using Peldevio;
using UnityEngine;
using Xunit;

// The rules the market and material jobs rest on: the count picker's count and total price
// (SetCountUI), and which cost line each pay slot of the enhance panel shows (MaterialManager).
public class MarketRuleTests
{
	const uint MATERIAL_ID = 9301;
	const uint COIN = 1;
	const uint GOLD = 2;
	const uint HOURGLASS = 5;

	// Rows and statics put in place for one test and taken out again after it.
	readonly Restore m_Restore = new Restore();

	static void SetStatic(Type Owner, string Field, object Value)
	{
		Owner.GetField(Field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Value);
	}

	// A client holding 7 of the test material, nothing enhanced.
	GameClient SetUp()
	{
		m_Restore.SetRow(TableManager.GetMaterialTemplateTable(), MATERIAL_ID, new MaterialTemplate { ID = MATERIAL_ID, Name = "Test Ore", Pic = "", CostIdx = COIN, CostNum = 30, SellPrice = 8, MaxLv = 5, LvToStar = 1 });
		m_Restore.SetRow(TableManager.GetMaterialUpgradeConfTable(), 1, new MaterialUpgradeConf { ID = 1, BuffIDList = "",
			CostItemID1 = COIN, CostItemCount1 = 100, CostItemID2 = HOURGLASS, CostItemCount2 = 1, MaximunItemID = GOLD, MaximunItemCount = 5,
			ReverseCostItemID1 = COIN, ReverseCostItemCount1 = 50, InitialCostItemID1 = COIN, InitialCostItemCount1 = 40 });
		GameClient _Client = new GameObject("GameClient").AddComponent<GameClient>();
		_Client.PlayerInfoData = new APIResult.PlayerInfo();
		_Client.MaterialStrList.Add(new APIResult.MaterialStr { Id = (int)MATERIAL_ID, Num = 7 });
		SetStatic(typeof(GameClient), "s_Instance", _Client);
		m_Restore.Add(() => SetStatic(typeof(GameClient), "s_Instance", null));
		MaterialManager.Instance.GetMaterialUpgradeList();
		return _Client;
	}

	void TearDown()
	{
		m_Restore.Undo();
	}

	// The picker's private count (wrapping setter) and total, as its buttons and labels use them.
	sealed class Picker
	{
		readonly SetCountUI m_UI = new GameObject("SetCountUI").AddComponent<SetCountUI>();
		readonly PropertyInfo m_Count = typeof(SetCountUI).GetProperty("NowCount", BindingFlags.NonPublic | BindingFlags.Instance);

		public Picker(bool IsBuy, uint UnitPrice)
		{
			Set("m_SetCountUIRequest", new SetCountUIRequest { IsBuy = IsBuy, m_MaterialTemplate = TableManager.GetMaterialTemplate(MATERIAL_ID) });
			Set("m_PayPrice", UnitPrice);
			Count = 1;
		}

		void Set(string Field, object Value)
		{
			typeof(SetCountUI).GetField(Field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(m_UI, Value);
		}

		public uint Count
		{
			get { return (uint)m_Count.GetValue(m_UI); }
			set { m_Count.SetValue(m_UI, value); }
		}

		public uint Total
		{
			get { return (uint)typeof(SetCountUI).GetMethod("GetBuyPrice", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m_UI, null); }
		}
	}

	[Fact]
	public void CountPickerWrapsAndPricesTheCount()
	{
		SetUp();
		try
		{
			// Buying: 1..999, one below 1 is 999, one above 999 is 1; the total is the unit price times the count.
			Picker _Buy = new Picker(true, 30);
			_Buy.Count = _Buy.Count + 2;
			Assert.Equal((3u, 90u), (_Buy.Count, _Buy.Total));
			_Buy.Count = 1;
			_Buy.Count = _Buy.Count - 1;
			Assert.Equal((999u, 29970u), (_Buy.Count, _Buy.Total));
			_Buy.Count = _Buy.Count + 1;
			Assert.Equal(1u, _Buy.Count);

			// Selling: 1..the 7 held, one below 1 is 7, one above 7 is 1, at the sell price.
			Picker _Sell = new Picker(false, 8);
			_Sell.Count = _Sell.Count - 1;
			Assert.Equal((7u, 56u), (_Sell.Count, _Sell.Total));
			_Sell.Count = _Sell.Count + 1;
			Assert.Equal((1u, 8u), (_Sell.Count, _Sell.Total));
		}
		finally
		{
			TearDown();
		}
	}

	[Fact]
	public void EnhancePaySlotsShowTheStepsCostLines()
	{
		SetUp();
		try
		{
			// The enhance panel numbers its pay slots 0, 1, 2: the two cost lines and the gem.
			uint _Item, _Count;
			Assert.True(MaterialManager.GetMaterialEnhanceCost(MATERIAL_ID, 0, out _Item, out _Count));
			Assert.Equal((COIN, 100u), (_Item, _Count));
			Assert.True(MaterialManager.GetMaterialEnhanceCost(MATERIAL_ID, 1, out _Item, out _Count));
			Assert.Equal((HOURGLASS, 1u), (_Item, _Count));
			Assert.True(MaterialManager.GetMaterialEnhanceCost(MATERIAL_ID, 2, out _Item, out _Count));
			Assert.Equal((GOLD, 5u), (_Item, _Count));
			Assert.False(MaterialManager.GetMaterialEnhanceCost(MATERIAL_ID, 3, out _Item, out _Count));

			// Reverse and reset have one line, in slot 0, and only once there is a step to take back.
			Assert.False(MaterialManager.GetMaterialReverseCost(MATERIAL_ID, 0, out _Item, out _Count));
			MaterialManager.Instance.DoEnhanace(MATERIAL_ID, false, 0);
			Assert.True(MaterialManager.GetMaterialReverseCost(MATERIAL_ID, 0, out _Item, out _Count));
			Assert.Equal((COIN, 50u), (_Item, _Count));
			Assert.False(MaterialManager.GetMaterialReverseCost(MATERIAL_ID, 1, out _Item, out _Count));
			Assert.True(MaterialManager.GetMaterialInitialCost(MATERIAL_ID, 0, out _Item, out _Count));
			Assert.Equal((COIN, 40u), (_Item, _Count));
			Assert.False(MaterialManager.GetMaterialInitialCost(MATERIAL_ID, 1, out _Item, out _Count));
		}
		finally
		{
			MaterialManager.Instance.GetMaterialUpgradeList();
			TearDown();
		}
	}
}
