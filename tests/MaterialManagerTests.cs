using System;
using System.Collections.Generic;
using System.Reflection;
using EntityLibrary;
using Peldevio;
using UnityEngine;
using Xunit;

// The material enhance rules: what a step costs and which grade (upgrade buff) it applies.
public class MaterialManagerTests
{
	const uint MATERIAL_ID = 9101;
	const uint COIN = 1;    // ESIT_COIN
	const uint GOLD = 2;    // ESIT_GOLD, the gem of a guaranteed enhance

	// Rows put into the shared tables for one test and taken out again after it.
	readonly Restore m_Restore = new Restore();

	static MaterialUpgradeBuff Buff(uint ID, uint Hardness, uint Keen, uint Mag)
	{
		return new MaterialUpgradeBuff { ID = ID, Hardness = Hardness, Keen = Keen, Mag = Mag, Context = "" };
	}

	GameClient SetUp()
	{
		m_Restore.SetRow(TableManager.GetItemTemplateTable(), COIN, new ItemTemplate { ID = COIN, Type = (int)EItemType.EIT_SPECIAL_ITEM, Idx = "", Name = "Coin", Pic = "" });
		m_Restore.SetRow(TableManager.GetItemTemplateTable(), GOLD, new ItemTemplate { ID = GOLD, Type = (int)EItemType.EIT_SPECIAL_ITEM, Idx = "", Name = "Gold", Pic = "" });
		// Two levels a star, one star: two enhance steps in all.
		m_Restore.SetRow(TableManager.GetMaterialTemplateTable(), MATERIAL_ID, new MaterialTemplate { ID = MATERIAL_ID, Name = "Test Ore", Pic = "", MaxLv = 2, LvToStar = 1, Hardness = 10 });
		m_Restore.SetRow(TableManager.GetMaterialUpgradeBuffTable(), 9201, Buff(9201, 1, 0, 0));
		m_Restore.SetRow(TableManager.GetMaterialUpgradeBuffTable(), 9202, Buff(9202, 0, 2, 0));
		m_Restore.SetRow(TableManager.GetMaterialUpgradeBuffTable(), 9203, Buff(9203, 3, 3, 3));
		m_Restore.SetRow(TableManager.GetMaterialUpgradeConfTable(), 1, new MaterialUpgradeConf { ID = 1, BuffIDList = "9201,9202",
			CostItemID1 = COIN, CostItemCount1 = 100, MaximunItemID = GOLD, MaximunItemCount = 5, MaximunBuffID = 9203,
			ReverseCostItemID1 = COIN, ReverseCostItemCount1 = 50, InitialCostItemID1 = COIN, InitialCostItemCount1 = 30 });
		m_Restore.SetRow(TableManager.GetMaterialUpgradeConfTable(), 2, new MaterialUpgradeConf { ID = 2, BuffIDList = "9201,9202",
			CostItemID1 = COIN, CostItemCount1 = 200, MaximunItemID = GOLD, MaximunItemCount = 10, MaximunBuffID = 9203,
			ReverseCostItemID1 = COIN, ReverseCostItemCount1 = 70, InitialCostItemID1 = COIN, InitialCostItemCount1 = 90 });

		GameClient _Client = new GameObject("GameClient").AddComponent<GameClient>();
		_Client.PlayerInfoData = new APIResult.PlayerInfo();
		_Client.PlayerInfoData.Coin = 1000;
		_Client.PlayerInfoData.Gold = 12;
		_Client.MaterialStrList.Add(new APIResult.MaterialStr { Id = (int)MATERIAL_ID, Num = 1 });
		SetStatic(typeof(GameClient), "s_Instance", _Client);
		m_Restore.Add(() => SetStatic(typeof(GameClient), "s_Instance", null));

		MaterialManager.Instance.InitPredictEnhanceBuffMap();
		MaterialManager.Instance.GetMaterialUpgradeList();
		return _Client;
	}

	static void SetStatic(Type Owner, string Field, object Value)
	{
		Owner.GetField(Field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Value);
	}

	void TearDown()
	{
		m_Restore.Undo();
		MaterialManager.Instance.InitPredictEnhanceBuffMap();
	}

	[Fact]
	public void EnhancePaysTheStepCostAndAppliesItsGrade()
	{
		GameClient _Client = SetUp();
		try
		{
			// The next step gives Hardness +0..+1 (buff 9202 or 9201).
			Assert.Equal(0, MaterialManager.GetMaterialAttribForEnhance(MATERIAL_ID, EForgeQualityType.EFQT_HARDNESS, true));
			Assert.Equal(1, MaterialManager.GetMaterialAttribForEnhance(MATERIAL_ID, EForgeQualityType.EFQT_HARDNESS, false));
			Assert.Equal(ECheckMaterialEnhanceResult.ECMER_Success, MaterialManager.CheckEnhance(MATERIAL_ID, true));

			// With the gem the guaranteed buff applies: three attributes raised, the top grade.
			MaterialManager.Instance.DoEnhanace(MATERIAL_ID, true, 0);
			Assert.Equal(900, _Client.PlayerInfoData.Coin);
			Assert.Equal(7, _Client.PlayerInfoData.Gold);
			Assert.Equal(3, MaterialManager.GetBuffMaxAttrib(9203));
			Assert.Equal(3, MaterialManager.Instance.GetMaterialAttribForDynamic(MATERIAL_ID, EForgeQualityType.EFQT_HARDNESS));
			Assert.Equal(1, MaterialManager.Instance.GetMaterialLv(MATERIAL_ID));
			Assert.Equal(0, MaterialManager.Instance.GetMaterialStar(MATERIAL_ID));

			// Step 2 costs more; 7 gold is short of its gem, so only the plain enhance may go.
			Assert.Equal(ECheckMaterialEnhanceResult.ECMER_PayNotEnough, MaterialManager.CheckEnhance(MATERIAL_ID, true));
			Assert.Equal(ECheckMaterialEnhanceResult.ECMER_Success, MaterialManager.CheckEnhance(MATERIAL_ID, false));

			// The grade the server picked (buff 9202, Keen +2) is the one applied.
			MaterialManager.Instance.DoEnhanace(MATERIAL_ID, false, 9202);
			Assert.Equal(700, _Client.PlayerInfoData.Coin);
			Assert.Equal(7, _Client.PlayerInfoData.Gold);
			Assert.Equal(5, MaterialManager.Instance.GetMaterialAttribForDynamic(MATERIAL_ID, EForgeQualityType.EFQT_KEEN));
			Assert.Equal(1, MaterialManager.Instance.GetMaterialStar(MATERIAL_ID));
			Assert.True(MaterialManager.IsEnhanceMax(MATERIAL_ID));
			Assert.Equal(ECheckMaterialEnhanceResult.ECMER_ReachMax, MaterialManager.CheckEnhance(MATERIAL_ID, false));

			// Reverse takes back that last buff at step 2's reverse cost.
			Assert.Equal(-2, MaterialManager.Instance.GetMaterialAttribForReverse(MATERIAL_ID, EForgeQualityType.EFQT_KEEN));
			MaterialManager.Instance.DoReverse(MATERIAL_ID);
			Assert.Equal(630, _Client.PlayerInfoData.Coin);
			Assert.Equal(3, MaterialManager.Instance.GetMaterialAttribForDynamic(MATERIAL_ID, EForgeQualityType.EFQT_KEEN));

			// Reset clears the rest at step 1's reset cost.
			MaterialManager.Instance.DoInitial(MATERIAL_ID);
			Assert.Equal(600, _Client.PlayerInfoData.Coin);
			Assert.False(MaterialManager.IsEnhanced(MATERIAL_ID));
			Assert.Equal(0, MaterialManager.Instance.GetMaterialAttribForDynamic(MATERIAL_ID, EForgeQualityType.EFQT_HARDNESS));
		}
		finally
		{
			TearDown();
		}
	}
}
