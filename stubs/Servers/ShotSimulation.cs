// Part of the game server stand-in: a plain 2D simulation of one shot on the board, frame by
// frame as the client's MoveController replays it, so that its extrapolation between the entries
// sent lands where the server's bodies are.
using System;
using System.Collections.Generic;
using System.Linq;
using Common.StaticData;
using Common.StaticData.Action;
using Common.StaticData.Actor;
using Common.StaticInfo;
using Common.Types;
using Dratavex.Network.Protocol;
using Vec = System.Numerics.Vector2;
using TeamType = Dratavex.Network.Protocol.TeamType;
using BuffInfo = Dratavex.Network.Protocol.BuffInfo;
using Combo = Common.StaticData.ComboAction;
using Sling = Common.StaticData.SlingAction;

namespace Servers
{
    /// <summary>An actor on the server's board.</summary>
    public sealed class Body
    {
        public int Serial;
        public TeamType Team;
        public ActorInfo Info;
        public ActorTable Table;
        public MoveInfo Move;
        public Vec Position;
        public int Hp;
        /// <summary>Turns of its team left until a dead monster revives.</summary>
        public int ReviveTurn;
        public Vec Direction;
        public float Speed;
        public float Radius;
        /// <summary>Whether this frame damps, which alternates and is set by each entry sent.</summary>
        public bool Damping;

        public bool IsSummoner => Info.Type == ActorType.Summoner;

        public bool IsDead => Hp <= 0;
    }

    public static class ShotSimulation
    {
        /// <summary>Half the width and length of the board, inside the walls of the stage placeholder.</summary>
        public const float Width = 6f, Length = 10f;
        /// <summary>The damping step of MoveController, applied every second frame.</summary>
        private const float DampingStep = 0.033333f;
        private const int MaxFrames = 3000;

        /// <summary>
        /// The shooter slides from its place at power times its top speed, slowing as its move data
        /// says, bouncing off the walls and the actors it meets; it pushes them by its pushing rates
        /// (summoners stay put) and hits those of the other team, which lose the damage of its level
        /// table. A parabolic shooter flies over everything at an even speed to the arrival point
        /// and hits and pushes what it lands on. Only the shooter hits; pushed actors slide and
        /// bounce. A monster that dies takes its own summoner's hp loss for it with it. The shooter sets
        /// off the combo action of each teammate it comes within the teammate's combo size of, and its
        /// own sling action on the first enemy it hits; once all have stopped, its summoner's action
        /// strikes the enemy monsters within the summoner's combo size.
        /// </summary>
        public static ShotResult Run(List<Body> bodies, Body shooter, Vec direction, float power, Vec arrived)
        {
            var result = new ShotResult { MonsterSerial = shooter.Serial };
            var dt = UnityEngine.Time.fixedDeltaTime;
            var board = bodies.Where(b => !b.IsDead).ToList();
            foreach (var body in board)
            {
                body.Speed = 0f;
                body.Radius = body.Info.DefenseSize;
            }
            shooter.Radius = shooter.Move.AttackSize;
            shooter.Direction = Vec.Normalize(direction);
            shooter.Speed = power * shooter.Move.MaxMovingSpeed;
            Emit(result, shooter, 0);
            var landing = shooter.Move is ParabolicInfo
                ? Math.Max(1, (int)Math.Round(Vec.Distance(shooter.Position, arrived) / (shooter.Speed * dt)))
                : 0;
            var touching = new HashSet<(int, int)>();
            for (var frame = 1; frame <= MaxFrames && board.Any(b => b.Speed > 0f); frame++)
            {
                foreach (var body in board.Where(b => b.Speed > 0f).ToList())
                {
                    var flying = body == shooter && frame <= landing;
                    body.Damping = !body.Damping;
                    body.Position += body.Direction * (body.Speed * dt);
                    if (flying)
                    {
                        if (frame == landing)
                        {
                            Land(result, bodies, board, shooter, frame);
                        }
                        continue;
                    }
                    if (body.Damping)
                    {
                        var rate = body.Speed / body.Move.MaxMovingSpeed * (body.Move.MaxDampingSpeed - body.Move.MinDampingSpeed)
                            + body.Move.MinDampingSpeed;
                        body.Speed = Math.Max(0f, body.Speed - rate * DampingStep);
                        if (body.Speed == 0f)
                        {
                            Emit(result, body, frame);
                        }
                    }
                    if (Bounce(body))
                    {
                        Emit(result, body, frame);
                    }
                }
                foreach (var mate in board.Where(b => shooter.Speed > 0f && frame > landing && b.Team == shooter.Team && b != shooter
                    && b.Info.ComboActionInfoId != 0 && result.ComboActionActivates.All(a => a.TargetSerial != b.Serial)
                    && Vec.Distance(b.Position, shooter.Position) < shooter.Radius + b.Info.ComboSize).ToList())
                {
                    result.ComboActionActivates.Add(new ShotResult.Types.ComboActionActivateInfo { FrameCount = frame, TargetSerial = mate.Serial });
                    Act(result, bodies, mate, mate.Position, frame, StaticInfoManager.Instance.ComboActionInfos[mate.Info.ComboActionInfoId]);
                }
                foreach (var body in board.Where(b => b.Speed > 0f && !(b == shooter && frame <= landing)).ToList())
                {
                    foreach (var other in board.Where(o => o != body && !o.IsDead).ToList())
                    {
                        var key = (Math.Min(body.Serial, other.Serial), Math.Max(body.Serial, other.Serial));
                        var normal = Vec.Normalize(other.Position - body.Position);
                        if (Vec.Distance(body.Position, other.Position) >= body.Radius + other.Radius)
                        {
                            touching.Remove(key);
                        }
                        else if (body.Speed > 0f && Vec.Dot(body.Direction, normal) > 0f && touching.Add(key))
                        {
                            Push(result, body, other, normal, frame);
                            if (body == shooter && other.Team != body.Team)
                            {
                                Hit(result, bodies, shooter, other, frame);
                            }
                            body.Direction -= 2f * Vec.Dot(body.Direction, normal) * normal;
                            body.Speed = body.Move.StopWhenHit ? 0f : Math.Max(0f, body.Speed - body.Move.HitDampingSpeed);
                            Emit(result, body, frame);
                        }
                    }
                }
                board.RemoveAll(b => b.IsDead);
            }
            foreach (var body in board.Where(b => b.Speed > 0f))
            {
                body.Speed = 0f;
                Emit(result, body, MaxFrames);
            }
            var summoner = bodies.Single(b => b.Team == shooter.Team && b.IsSummoner);
            if (summoner.Info.SummonerActionInfoId != 0)
            {
                var damage = (int)StaticInfoManager.Instance.SummonerActionParamTable.Get(new IntegerKeyType(summoner.Info.SummonerActionInfoId, 1)).Damage;
                foreach (var enemy in bodies.Where(b => b.Team != shooter.Team && !b.IsDead && !b.IsSummoner
                    && Vec.Distance(b.Position, summoner.Position) < summoner.Info.ComboSize + b.Radius))
                {
                    Wound(enemy, damage);
                    result.SummonerActionResults.Add(new ShotResult.Types.SummonerActionResultInfo { TargetSerial = enemy.Serial, Damage = damage });
                }
            }
            return result;
        }

        /// <summary>
        /// A combo or sling action of its owner at the frame: each of its hits strikes the living
        /// enemies within its reach of the centre (a laser those on its beam from the owner toward
        /// the centre) as many times as it hits, its interval apart, for the damage of the action's
        /// level table, and pushes them away if it has a push; each missile flies the same way and
        /// strikes the first enemies on its path, as many as it goes through, as it reaches them.
        /// The damages go out in the order of their frames.
        /// </summary>
        private static void Act(ShotResult result, List<Body> bodies, Body owner, Vec center, int frame, IntegerKeyData info)
        {
            var isCombo = info is Combo.ComboActionInfo;
            var key = new ActionKeyType(info.Id, 1, ActionTableType.Damage);
            var (monsterValue, summonerValue) = isCombo
                ? (StaticInfoManager.Instance.ComboActionParamTable.Get(key).MonsterValue, StaticInfoManager.Instance.ComboActionParamTable.Get(key).SummonerValue)
                : (StaticInfoManager.Instance.SlingActionParamTable.Get(key).MonsterValue, StaticInfoManager.Instance.SlingActionParamTable.Get(key).SummonerValue);
            var damages = new List<(int Frame, int Index, Body Target, int Damage)>();
            var aim = Aim(bodies, owner, center);
            foreach (var (hit, index) in HitInfos(info).Select((hit, index) => (hit, index)))
            {
                var (reach, push) = hit switch
                {
                    DistanceHitInfo d => (d.Distance, d.PushInfo),
                    SplashInfo d => (d.Radius, d.PushInfo),
                    LaserInfo d => (d.Distance, d.PushInfo),
                    PushAreaInfo d => (d.Distance, d.PushInfo),
                    _ => (0f, new PushInfo())
                };
                var laser = hit as LaserInfo;
                foreach (var target in bodies.Where(b => b.Team != owner.Team && !b.IsDead && (laser == null
                    ? Vec.Distance(b.Position, center) < reach + b.Radius
                    : Beam(owner, aim, b).Off < laser.Radius + b.Radius && Beam(owner, aim, b).Along < laser.Distance)).ToList())
                {
                    var damage = (int)(target.IsSummoner ? summonerValue : monsterValue);
                    for (var i = 0; i < hit.MaxHitCount; i++)
                    {
                        damages.Add((frame + (int)Math.Round((hit.StartTime + i * hit.HitInterval) / UnityEngine.Time.fixedDeltaTime), index, target, damage));
                        Wound(target, damage);
                    }
                    if (target.IsSummoner || (push.Speed == 0f && !target.IsDead))
                    {
                        continue;
                    }
                    var away = target.Position - center;
                    target.Direction = away == Vec.Zero ? owner.Direction : Vec.Normalize(away);
                    target.Speed = target.IsDead ? 0f : Math.Min(target.Move.MaxMovingSpeed, push.Speed);
                    Emit(result, target, frame);
                    if (push.Speed == 0f)
                    {
                        continue;
                    }
                    if (isCombo)
                    {
                        result.ComboActionExtends.Add(new ShotResult.Types.ComboActionExtendInfo
                        {
                            FrameCount = frame, OwnerSerial = owner.Serial, Index = index, TargetSerial = target.Serial, Position = Point(target.Position)
                        });
                    }
                    else
                    {
                        result.SlingActionExtends.Add(new ShotResult.Types.SlingActionExtendInfo
                        {
                            FrameCount = frame, OwnerSerial = owner.Serial, Index = index, TargetSerial = target.Serial, Position = Point(target.Position)
                        });
                    }
                }
            }
            foreach (var (missile, index) in MissileInfos(info).Select((missile, index) => (missile, index)))
            {
                foreach (var target in bodies.Where(b => b.Team != owner.Team && !b.IsDead && Beam(owner, aim, b).Off < missile.Radius + b.Radius
                    && Beam(owner, aim, b).Along < missile.Distance).OrderBy(b => Beam(owner, aim, b).Along).Take(missile.MaxPenetrateCount).ToList())
                {
                    var damage = (int)(target.IsSummoner ? summonerValue : monsterValue);
                    var flight = missile.StartTime + Beam(owner, aim, target).Along / missile.MoveParams[0].MoveSpeed;
                    damages.Add((frame + (int)Math.Round(flight / UnityEngine.Time.fixedDeltaTime), index, target, damage));
                    Wound(target, damage);
                }
            }
            foreach (var d in damages.OrderBy(d => d.Frame))
            {
                if (isCombo)
                {
                    result.ComboActionDamages.Add(new ShotResult.Types.ComboActionDamageInfo
                    {
                        FrameCount = d.Frame, OwnerSerial = owner.Serial, Index = d.Index, TargetSerial = d.Target.Serial, Damage = d.Damage
                    });
                }
                else
                {
                    result.SlingActionDamages.Add(new ShotResult.Types.SlingActionDamageInfo
                    {
                        FrameCount = d.Frame, OwnerSerial = owner.Serial, Index = d.Index, TargetSerial = d.Target.Serial, Damage = d.Damage
                    });
                }
            }
        }

        private static IEnumerable<BaseHitInfo> HitInfos(IntegerKeyData info) => info switch
        {
            Combo.Slash a => new[] { a.HitInfo },
            Combo.ChainSlash a => new[] { a.HitInfo },
            Combo.Bomb a => a.SplashInfos,
            Combo.Laser a => a.LaserInfos,
            Combo.LockOnLaser a => new[] { a.LaserInfo },
            Combo.NearLaser a => new[] { a.LaserInfo },
            Sling.Slash a => new[] { a.HitInfo },
            Sling.ChainSlash a => new[] { a.HitInfo },
            Sling.Bomb a => a.SplashInfos,
            Sling.Laser a => a.LaserInfos,
            Sling.LockOnLaser a => new[] { a.LaserInfo },
            Sling.PushArea a => a.PushAreaInfos,
            _ => Enumerable.Empty<BaseHitInfo>()
        };

        /// <summary>The buffs of the AddBuff combo actions that the shot set off, each on the shooter at level 1.</summary>
        public static IEnumerable<BuffInfo> Buffs(ShotResult result, List<Body> bodies)
        {
            return result.ComboActionActivates.Select(a => StaticInfoManager.Instance.ComboActionInfos[bodies.Single(b => b.Serial == a.TargetSerial).Info.ComboActionInfoId])
                .OfType<Combo.AddBuff>().Select(a => new BuffInfo { TargetSerial = result.MonsterSerial, BuffId = a.BuffId, Level = 1 });
        }

        private static IEnumerable<MissileInfo> MissileInfos(IntegerKeyData info) => info switch
        {
            Combo.Missile a => a.MissileInfos,
            Sling.Missile a => a.MissileInfos,
            _ => Enumerable.Empty<MissileInfo>()
        };

        /// <summary>
        /// The way the owner sends a beam or missile: toward the centre, or toward the nearest enemy
        /// when the centre is its own place.
        /// </summary>
        private static Vec Aim(List<Body> bodies, Body owner, Vec center)
        {
            var toward = center != owner.Position ? center
                : bodies.Where(b => b.Team != owner.Team && !b.IsDead).OrderBy(b => Vec.Distance(b.Position, owner.Position)).Select(b => b.Position).FirstOrDefault();
            return Vec.Normalize(toward - owner.Position);
        }

        /// <summary>How far along the owner's aim the target lies, and how far off it; behind the owner is off.</summary>
        private static (float Along, float Off) Beam(Body owner, Vec aim, Body target)
        {
            var along = Vec.Dot(target.Position - owner.Position, aim);
            return (along, along < 0f ? float.MaxValue : Vec.Distance(owner.Position + aim * along, target.Position));
        }

        /// <summary>The damage comes off the hp; a monster that dies waits its revive turns.</summary>
        public static void Wound(Body target, int damage)
        {
            target.Hp = Math.Max(0, target.Hp - damage);
            if (target.IsDead && !target.IsSummoner)
            {
                target.ReviveTurn = target.Info.ReviveTurn;
            }
        }

        /// <summary>The flight ends on the board; what the shooter lands on is hit and pushed away.</summary>
        private static void Land(ShotResult result, List<Body> bodies, List<Body> board, Body shooter, int frame)
        {
            Bounce(shooter);
            foreach (var other in board.Where(o => o != shooter && !o.IsDead
                && Vec.Distance(o.Position, shooter.Position) < shooter.Radius + o.Radius).ToList())
            {
                var away = other.Position - shooter.Position;
                Push(result, shooter, other, away == Vec.Zero ? shooter.Direction : Vec.Normalize(away), frame);
                if (other.Team != shooter.Team)
                {
                    Hit(result, bodies, shooter, other, frame);
                }
            }
            shooter.Speed = 0f;
            Emit(result, shooter, frame);
        }

        private static void Push(ShotResult result, Body pusher, Body other, Vec normal, int frame)
        {
            if (other.IsSummoner)
            {
                return;
            }
            var size = other.Info.PusingInfo.SizeType;
            var pushing = pusher.Info.PusingInfo;
            var rate = size == SizeType.Large ? pushing.PushingRateToLarge
                : size == SizeType.Medium ? pushing.PushingRateToMedium : pushing.PushingRateToSmall;
            other.Direction = normal;
            other.Speed = Math.Min(other.Move.MaxMovingSpeed, pusher.Speed * rate);
            Emit(result, other, frame);
        }

        private static void Hit(ShotResult result, List<Body> bodies, Body shooter, Body target, int frame)
        {
            var damage = target.IsSummoner ? shooter.Table.SummonerHitDamage : shooter.Table.HitDamage;
            Damage(result, target, damage, (shooter.Position + target.Position) / 2f, frame);
            if (target.IsDead && !target.IsSummoner)
            {
                target.Speed = 0f;
                Emit(result, target, frame);
                var summoner = bodies.Single(b => b.Team == target.Team && b.IsSummoner);
                Damage(result, summoner, target.Table.ReduceSummonerHpWhenDead, summoner.Position, frame);
            }
            if (shooter.Info.SlingActionInfoId != 0 && result.SlingActionActivates.Count == 0)
            {
                result.SlingActionActivates.Add(new ShotResult.Types.SlingActionActivateInfo { FrameCount = frame, TargetSerial = target.Serial });
                Act(result, bodies, shooter, target.Position, frame, StaticInfoManager.Instance.SlingActionInfos[shooter.Info.SlingActionInfoId]);
            }
        }

        private static void Damage(ShotResult result, Body target, int damage, Vec point, int frame)
        {
            Wound(target, damage);
            result.HitInfos.Add(new ShotResult.Types.NormalHitDamageInfo
            {
                FrameCount = frame, TargetSerial = target.Serial, Damage = damage, HitPoint = Point(point)
            });
        }

        /// <summary>Keeps the body inside the walls, turning it back from those it crossed.</summary>
        private static bool Bounce(Body body)
        {
            var bounced = false;
            if (Math.Abs(body.Position.X) > Width - body.Radius)
            {
                body.Position.X = Math.Sign(body.Position.X) * (Width - body.Radius);
                body.Direction.X = -body.Direction.X;
                bounced = true;
            }
            if (Math.Abs(body.Position.Y) > Length - body.Radius)
            {
                body.Position.Y = Math.Sign(body.Position.Y) * (Length - body.Radius);
                body.Direction.Y = -body.Direction.Y;
                bounced = true;
            }
            return bounced;
        }

        /// <summary>An entry of the body's state at the frame; a later one at the same frame replaces it.</summary>
        private static void Emit(ShotResult result, Body body, int frame)
        {
            var last = result.Positions.LastOrDefault(p => p.OwnerSerial == body.Serial);
            if (last != null && last.FrameCount == frame)
            {
                result.Positions.Remove(last);
            }
            result.Positions.Add(new ShotResult.Types.PositionInfo
            {
                FrameCount = frame, OwnerSerial = body.Serial, Position = Point(body.Position),
                Direction = Point(body.Direction), Speed = body.Speed
            });
            body.Damping = true;
        }

        public static Dratavex.Network.Protocol.Vector2 Point(Vec v)
        {
            return new Dratavex.Network.Protocol.Vector2 { X = v.X, Y = v.Y };
        }
    }
}
