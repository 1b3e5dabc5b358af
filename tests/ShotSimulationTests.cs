using System.Collections.Generic;
using System.Linq;
using Common.StaticData;
using Common.StaticInfo;
using Servers;
using Xunit;
using BuffInfo = Dratavex.Network.Protocol.BuffInfo;
using TeamType = Dratavex.Network.Protocol.TeamType;
using Vec = System.Numerics.Vector2;

[Collection("StaticData")]
public class ShotSimulationTests
{
    private static Body Body(int serial, TeamType team, int id, float x, float y)
    {
        var info = StaticInfoManager.Instance.ActorInfos[id];
        var table = StaticInfoManager.Instance.ActorTable[new IntegerKeyType(id, 1)];
        return new Body
        {
            Serial = serial, Team = team, Info = info, Table = table, Position = new Vec(x, y), Hp = table.Hp,
            Move = StaticInfoManager.Instance.MoveInfos[int.Parse(info.MoveInfoId)]
        };
    }

    private static List<Body> Board()
    {
        return new List<Body>
        {
            Body(1, TeamType.Black, 1, 0f, -8f), Body(2, TeamType.Black, 101, 2f, -4f), Body(3, TeamType.Black, 102, -2f, -4f),
            Body(4, TeamType.White, 2, 0f, 8f), Body(5, TeamType.White, 101, -2f, 4f), Body(6, TeamType.White, 101, 2f, 4f)
        };
    }

    /// <summary>
    /// The client consumes one entry of an actor per frame and fires hits only in frame order, and
    /// it cannot move summoners, so every shot must keep to that.
    /// </summary>
    [Fact]
    public void EntriesComeOncePerFrameInOrderHitsInOrderAndSummonersNeverMove()
    {
        foreach (var direction in new[] { new Vec(0f, 1f), new Vec(-0.3f, 1f), new Vec(-1f, 0.2f), new Vec(0.1f, -1f) })
        {
            var bodies = Board();
            var result = ShotSimulation.Run(bodies, bodies[1], direction, 1f, Vec.Zero);

            foreach (var owner in result.Positions.GroupBy(p => p.OwnerSerial))
            {
                var frames = owner.Select(p => p.FrameCount).ToList();
                Assert.Equal(frames.OrderBy(f => f).Distinct(), frames);
                Assert.Equal(0f, owner.Last().Speed);
                Assert.NotEqual(Common.Types.ActorType.Summoner, bodies.Single(b => b.Serial == owner.Key).Info.Type);
            }
            var hitFrames = result.HitInfos.Select(h => h.FrameCount).ToList();
            Assert.Equal(hitFrames.OrderBy(f => f), hitFrames);
            Assert.All(result.HitInfos, h => Assert.Equal(TeamType.White, bodies.Single(b => b.Serial == h.TargetSerial).Team));
        }
    }

    /// <summary>
    /// A parabolic shooter passes over the actors on its way and lands at the arrival point; the
    /// monster it lands on and kills costs its summoner hp at the same frame and leaves the board.
    /// </summary>
    [Fact]
    public void AParabolicShotLandsOnItsTargetAndAKillCostsTheSummonerHp()
    {
        var bodies = Board();
        var target = bodies[5];
        target.Hp = 1;
        var result = ShotSimulation.Run(bodies, bodies[2], new Vec(4f, 8f), 1f, target.Position);

        var landing = result.Positions.First(p => p.OwnerSerial == 3 && p.FrameCount > 0);
        Assert.True(Vec.Distance(new Vec(landing.Position.X, landing.Position.Y), new Vec(2f, 4f)) < 0.2f);
        Assert.Equal(new[] { (6, landing.FrameCount), (4, landing.FrameCount) }, result.HitInfos.Select(h => (h.TargetSerial, h.FrameCount)));
        Assert.Equal(target.Table.ReduceSummonerHpWhenDead, result.HitInfos[1].Damage);
        Assert.True(target.IsDead);
        Assert.Equal(0f, result.Positions.Last(p => p.OwnerSerial == 6).Speed);
        Assert.DoesNotContain(result.Positions, p => p.OwnerSerial == 6 && p.FrameCount > landing.FrameCount);
    }

    /// <summary>
    /// Passing within a teammate's combo size sets its combo action off: an AddBuff one buffs the
    /// shooter. The first enemy the shooter hits sets its sling action off there: a laser strikes
    /// the enemies on its beam from the shooter. Once all have stopped, the summoner strikes the
    /// enemy monsters within its combo size. Every damage comes off the hp.
    /// </summary>
    [Fact]
    public void AShotSetsOffItsTeammatesComboItsSlingOnItsFirstHitAndItsSummonersAction()
    {
        var bodies = new List<Body>
        {
            Body(1, TeamType.Black, 1, -4f, -9f), Body(2, TeamType.Black, 101, 2f, -4f), Body(3, TeamType.Black, 102, -1f, -6.5f),
            Body(4, TeamType.White, 2, 0f, 8f), Body(5, TeamType.White, 101, -3f, -7f), Body(6, TeamType.White, 101, -4f, -4f)
        };
        var result = ShotSimulation.Run(bodies, bodies[1], new Vec(-1f, 0f), 1f, Vec.Zero);

        Assert.Equal(3, result.ComboActionActivates.Single().TargetSerial);
        Assert.Empty(result.ComboActionDamages);
        Assert.Equal(new BuffInfo { TargetSerial = 2, BuffId = "PowerUp", Level = 1 }, ShotSimulation.Buffs(result, bodies).Single());
        var sling = result.SlingActionActivates.Single();
        Assert.Equal((result.HitInfos[0].FrameCount, 6), (sling.FrameCount, sling.TargetSerial));
        Assert.Equal(new[] { 6 }, result.SlingActionDamages.Select(d => d.TargetSerial));
        Assert.Equal(5, result.SummonerActionResults.Single().TargetSerial);
        var six = bodies[5];
        Assert.Equal(six.Table.Hp - result.HitInfos.Where(h => h.TargetSerial == 6).Sum(h => h.Damage) - result.SlingActionDamages.Sum(d => d.Damage), six.Hp);
    }
}
