using System;
using System.Collections.Generic;
using System.Linq;
using EntityLibrary;
using Peldevio;
using Xunit;

// The forge's own rules the forge jobs rest on: the weapon id the materials make, the grade from the
// strikes, a strike with a material the tables don't hold, and the content holding every weapon its materials make.
public class ForgeRuleTests : IDisposable
{
	const uint ORE = 9301;      // hardness 3
	const uint CRYSTAL = 9302;  // keen 1, mag 2
	const uint NPC = 9303;      // needs hardness 10 and mag 10

	// Rows put into the shared tables for one test and taken out again after it.
	readonly Restore m_Restore = new Restore();

	public ForgeRuleTests()
	{
		m_Restore.SetRow(TableManager.GetMaterialTemplateTable(), ORE, new MaterialTemplate { ID = ORE, Name = "Test Ore", Pic = "", Hardness = 3 });
		m_Restore.SetRow(TableManager.GetMaterialTemplateTable(), CRYSTAL, new MaterialTemplate { ID = CRYSTAL, Name = "Test Crystal", Pic = "", Keen = 1, Mag = 2 });
		m_Restore.SetRow(TableManager.GetNPCTemplateTable(), NPC, new NPCTemplate { ID = NPC, Name = "Tester", TargetBoss = "", Hardness = 10, Mag = 10, ForgingBox = 3 });
		uint[] _Scores = { 0, 26, 56, 81, 100 };
		for (uint Grade = 1; Grade <= 5; Grade++)
			m_Restore.SetRow(TableManager.GetForgeScoreTemplateTable(), Grade, new ForgeScoreTemplate { ID = Grade, Score = _Scores[Grade - 1] });
	}

	public void Dispose()
	{
		m_Restore.Undo();
		ForgeStage.GetInstance().NpcID = -1;
		ForgeStage.GetInstance().GetForger().Clear();
	}

	static ForgeResult Strike(uint MaterialID)
	{
		ForgeResult _Result = new ForgeResult();
		_Result.AddMaterial((int)MaterialID);
		return _Result;
	}

	// The strongest quality names the weapon and its stars, the second the title; a missed strike takes its
	// material back off (never below 0), and a forge with nothing on it is the weapon with no kind.
	[Fact]
	public void MaterialsMakeTheWeaponId()
	{
		Forger _Forger = new Forger();
		Assert.Equal(100000000u, _Forger.GenerateWeaponID().GetHashValue());

		// three ores and two crystals: hardness 9 (2 stars), mag 4 (under a title), keen 2
		for (int i = 0; i < 3; i++)
			_Forger.Add(Strike(ORE));
		_Forger.Add(Strike(CRYSTAL));
		_Forger.Add(Strike(CRYSTAL));
		Assert.Equal(101020000u, _Forger.GenerateWeaponID().GetHashValue());

		// a third crystal lifts mag to 6: a mag title of 2 stars
		_Forger.Add(Strike(CRYSTAL));
		Assert.Equal(101020402u, _Forger.GenerateWeaponID().GetHashValue());

		// a miss takes one ore off again: hardness 6 ties mag 6, and the tie goes to the later quality,
		// a mag weapon with a hardness title
		ForgeResult _Miss = new ForgeResult();
		_Miss.MinusMaterial((int)ORE);
		_Forger.Add(_Miss);
		Assert.Equal(6, _Forger.GetQuality(EForgeQualityType.EFQT_HARDNESS).Value);
		Assert.Equal(104020102u, _Forger.GenerateWeaponID().GetHashValue());

		// equal stars on every quality make the giant sword
		Forger _Even = new Forger();
		ForgeResult _All = new ForgeResult();
		_All.AddAllAttrib(5);
		_Even.Add(_All);
		Assert.Equal(201020000u, _Even.GenerateWeaponID().GetHashValue());
	}

	// The grade is how much of each need the weapon meets (capped per need) against ForgeScoreTemplate.
	[Fact]
	public void StrikesGiveTheGrade()
	{
		ForgeStage _Stage = ForgeStage.GetInstance();
		_Stage.NpcID = (int)NPC;
		_Stage.GetForger().Clear();

		_Stage.ReachGoalRate = _Stage.ComputeReachGoalRate();
		Assert.Equal(EForgeGrade.EFG_D, _Stage.GetGrade());

		// hardness 6 of 10, mag 0 of 10: 30% is C
		_Stage.GetForger().Add(Strike(ORE));
		_Stage.GetForger().Add(Strike(ORE));
		_Stage.ReachGoalRate = _Stage.ComputeReachGoalRate();
		Assert.Equal(0.3f, _Stage.ReachGoalRate, 3);
		Assert.Equal(EForgeGrade.EFG_C, _Stage.GetGrade());

		// hardness 12 counts as 10 only; mag 6: 80% is B, not A
		_Stage.GetForger().Add(Strike(ORE));
		_Stage.GetForger().Add(Strike(ORE));
		for (int i = 0; i < 3; i++)
			_Stage.GetForger().Add(Strike(CRYSTAL));
		_Stage.ReachGoalRate = _Stage.ComputeReachGoalRate();
		Assert.Equal(0.8f, _Stage.ReachGoalRate, 3);
		Assert.Equal(EForgeGrade.EFG_B, _Stage.GetGrade());

		// every need met: S
		for (int i = 0; i < 2; i++)
			_Stage.GetForger().Add(Strike(CRYSTAL));
		_Stage.ReachGoalRate = _Stage.ComputeReachGoalRate();
		Assert.Equal(EForgeGrade.EFG_S, _Stage.GetGrade());
		Assert.True(_Stage.IsReachGoal(EForgeQualityType.EFQT_MAG));
		Assert.False(_Stage.IsReachGoal(EForgeQualityType.EFQT_KEEN));
	}

	// A material the tables don't hold forges nothing: no slot is used and the forger stays empty; as a
	// part of a strike it adds nothing.
	[Fact]
	public void StrikeWithMissingMaterialForgesNothing()
	{
		ForgeStage _Stage = ForgeStage.GetInstance();
		_Stage.NpcID = (int)NPC;
		_Stage.ForgeCount = 3;
		_Stage.ClearForgeResult();
		int _Counter = _Stage.ForgingCounter;

		_Stage.Forge(9399);

		Assert.Equal(_Counter, _Stage.ForgingCounter);
		Assert.Equal(EForgeResult.EFR_FREE, _Stage.GetForgeResult(0));
		Assert.Equal(0, _Stage.GetForgeMaterial(0));
		Assert.False(_Stage.IsForgeFinish());
		Assert.Equal(0, Strike(9399).GetQualityValue(EForgeQualityType.EFQT_HARDNESS));
		Assert.Equal(100000000u, _Stage.GetForger().GenerateWeaponID().GetHashValue());
	}

	// Every weapon the content's materials make, struck as plain hits (the material alone, no grade or
	// hammer bonus) or misses up to the most slots an order gives, has a WeaponTemplate row: the finish
	// screen reads the row unchecked.
	[Fact]
	public void ContentMaterialsMakeOnlyWeaponsTheContentHolds()
	{
		HashSet<uint> _Weapons = new HashSet<uint>(GameRun.ContentTable<WeaponTemplate>().m_Container.Values.Select(r => r.ID));
		int _Slots = GameRun.ContentTable<NPCTemplate>().m_Container.Values.Max(r => (int)r.ForgingBox);
		List<ForgeResult> _Strikes = new List<ForgeResult>();
		uint _ID = 9310;
		foreach (MaterialTemplate r in GameRun.ContentTable<MaterialTemplate>().m_Container.Values)
		{
			m_Restore.SetRow(TableManager.GetMaterialTemplateTable(), _ID, new MaterialTemplate { ID = _ID, Name = r.Name, Pic = "",
				Hardness = r.Hardness, Keen = r.Keen, Destructive = r.Destructive, Mag = r.Mag,
				Good = r.Good, Evil = r.Evil, Luxury = r.Luxury, Legendry = r.Legendry });
			_Strikes.Add(Strike(_ID));
			ForgeResult _Miss = new ForgeResult();
			_Miss.MinusMaterial((int)_ID);
			_Strikes.Add(_Miss);
			_ID++;
		}

		// Strikes kept per distinct sum (a sum decides every later one), one slot more each round.
		HashSet<uint> _Missing = new HashSet<uint>();
		Dictionary<string, List<ForgeResult>> _Sums = new Dictionary<string, List<ForgeResult>> { { "", new List<ForgeResult>() } };
		for (int _Slot = 0; _Slot <= _Slots; _Slot++)
		{
			Dictionary<string, List<ForgeResult>> _NextSums = new Dictionary<string, List<ForgeResult>>();
			foreach (List<ForgeResult> _Done in _Sums.Values)
			{
				Forger _Forger = new Forger();
				foreach (ForgeResult _Step in _Done)
					_Forger.Add(_Step);
				if (!_Weapons.Contains(_Forger.GenerateWeaponID().GetHashValue()))
					_Missing.Add(_Forger.GenerateWeaponID().GetHashValue());
				foreach (ForgeResult _Step in _Slot < _Slots ? _Strikes : new List<ForgeResult>())
				{
					Forger _Then = new Forger();
					List<ForgeResult> _More = new List<ForgeResult>(_Done) { _Step };
					foreach (ForgeResult _Each in _More)
						_Then.Add(_Each);
					_NextSums[string.Join(",", Enum.GetValues<EForgeQualityType>().Where(t => t < EForgeQualityType.EFQT_MAX).Select(t => _Then.GetQuality(t).Value))] = _More;
				}
			}
			_Sums = _NextSums;
		}
		Assert.Empty(_Missing);
	}
}
