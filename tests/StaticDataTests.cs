/*
 * These tests read the design tables that the StaticData collection fixture loads once into the
 * shared StaticInfoManager singleton. They check that Init fills typed tables from XML and JSON
 * files, that indexers, Table.Get and derived helpers answer from the loaded rows, and that a
 * missing key or a missing file throws. The reload test mutates shared rows and relies on Init
 * with isReload to restore them. xUnit runs tests that share a collection one at a time, so no two
 * of them touch the singleton at once.
 */
using Common.StaticData;
using Common.StaticData.Mission;
using Common.StaticData.Skill;
using Common.StaticData.Skill.Projectile;
using Common.StaticInfo;
using Common.Types;
using Xunit;

[Collection("StaticData")]
public class StaticDataTests
{
    /// <summary>
    /// Every test goes through this singleton, so any change a test makes is seen by the tests that
    /// run after it.
    /// </summary>
    private static StaticInfoManager Manager => StaticInfoManager.Instance;

    [Fact]
    public void InitLoadsXmlAndJsonTables()
    {
        Assert.IsType<ParabolicInfo>(Manager.MoveInfos[2]);
        // The skill row must be a BoomShot, and its ActiveMoveObject must already exist as a
        // Parabolic once loading ends.
        Assert.IsType<Parabolic>(((BoomShot)Manager.SkillInfos[10001]).ActiveMoveObject);
        Assert.Equal(SizeType.MEDIUM, Manager.ActorInfos[101].PusingInfo.SizeType);
        Assert.Equal(TeamType.White, ((ArenaMissionInfo)Manager.MissionInfos[2001]).StepInfos[0].SummonInfos[3].Team);
        Assert.Equal(MissionRewardType.FirstWinBattle, Manager.MissionRewardInfos[1101].Type);
        Assert.Equal(10, Manager.MpInfo.MaxPoint);
        Assert.Equal(600, Manager.GameLogicInfo.Numerics.BatteryChargeIntervalSecond);
        Assert.Equal(1000, Manager.ShopProductInfos[2].GoldAmount);
    }

    [Fact]
    public void LookupsAnswerFromLoadedData()
    {
        var mission = (AIMatchMissionInfo)Manager.MissionInfos[1001];
        Assert.Equal("Training Match", mission.Header.GetValue());
        // The range 1101 to 1103 agrees with the checks below: 1103 exists and 1104 does not.
        Assert.Equal(System.Tuple.Create(1101, 1103), mission.GetRewardIdRange());
        Assert.Equal(3, Manager.MissionInfos.GetList().Count);
        Assert.True(Manager.MissionRewardInfos.Exist(1103));
        // The info indexer returns null for an absent id, whereas Table.Get in the next test
        // throws.
        Assert.Null(Manager.MissionRewardInfos[1104]);
        Assert.Equal(0.75f, Manager.OrbInfos[1].CommonRate);

        var hitWall = Manager.EffectInfo.HitWallEffectPath.GetValue();
        Assert.Equal("effect:HitWall", hitWall.Visual);
        Assert.Equal("sound:HitWall", hitWall.Audio);

        // Actor and skill rows in these tables are looked up by composite key objects, not by a
        // single id.
        Assert.Equal(120, Manager.ActorTable[new IntegerKeyType(101, 2)].Hp);
        Assert.Equal(100, Manager.SkillTable.Get(new SkillKeyType(10001, 1, SkillParamType.Damage)).MonsterValue);
        Assert.Equal(0.5f, Manager.BuffTable.Get(new BuffKeyType("Betray", 1, StatusType.NormalDamageRate)).Value);

        // The mystic orb level is derived from the given amount: 50 gives 1 and 500 gives 3 with
        // the shipped data.
        Assert.Equal(1, Manager.GetMysticOrbLevel(50));
        Assert.Equal(3, Manager.GetMysticOrbLevel(500));
        Assert.Equal(ConsumeGrade.Silver, Manager.GetTierLeagueGrade(1000));
        Assert.Equal(300, Manager.LevelUpInfo(MonsterGrade.Common, 2).Gold);
        Assert.Equal(80, Manager.GetWinEloMatchRewards(2).Gold);
    }

    [Fact]
    public void TableGetThrowsOnMissingKey()
    {
        // Key 10001 with 9 is absent, so Get throws an exception typed by the table it searched.
        Assert.Throws<StaticInfoNotFoundException<SkillTable>>(
            () => Manager.SkillTable.Get(new SkillKeyType(10001, 9, SkillParamType.Damage)));
    }

    [Fact]
    public void MissingFileFailsNamingIt()
    {
        // The message carries the folder joined to the file name, so a failure shows which file
        // was missing.
        var e = Assert.Throws<ResourceLoadFailedException>(() => Manager.Init("NoSuchFolder/"));
        Assert.Contains("NoSuchFolder/MoveInfo.xml", e.Message);
    }

    [Fact]
    public void ReloadReplacesRowsInPlace()
    {
        var actor = Manager.ActorInfos[101];
        var mpInfo = Manager.MpInfo;
        // If reload built new row objects, Assert.Same would fail; if it left the old fields
        // alone, they would stay 99.
        actor.ComboSize = 99;
        mpInfo.MaxPoint = 99;

        Manager.Init("StaticData/", truncate: false, isReload: true);

        Assert.Same(actor, Manager.ActorInfos[101]);
        Assert.Equal(2, actor.ComboSize);
        Assert.Same(mpInfo, Manager.MpInfo);
        Assert.Equal(10, mpInfo.MaxPoint);
    }
}
