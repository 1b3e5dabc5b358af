// Part of the game server stand-in: a plain 2D simulation of one shot on the board, frame by
// frame as the client's MoveController replays it, so that its extrapolation between the entries
// sent lands where the server's bodies are.
using System;
using System.Collections.Generic;
using System.Linq;
using Common.StaticData;
using Common.StaticData.Actor;
using Common.Types;
using Dratavex.Network.Protocol;
using Vec = System.Numerics.Vector2;
using TeamType = Dratavex.Network.Protocol.TeamType;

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
        /// bounce. A monster that dies takes its own summoner's hp loss for it with it.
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
            return result;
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
            if (!target.IsDead || target.IsSummoner)
            {
                return;
            }
            target.ReviveTurn = target.Info.ReviveTurn;
            target.Speed = 0f;
            Emit(result, target, frame);
            var summoner = bodies.Single(b => b.Team == target.Team && b.IsSummoner);
            Damage(result, summoner, target.Table.ReduceSummonerHpWhenDead, summoner.Position, frame);
        }

        private static void Damage(ShotResult result, Body target, int damage, Vec point, int frame)
        {
            target.Hp = Math.Max(0, target.Hp - damage);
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
