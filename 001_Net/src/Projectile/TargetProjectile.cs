/*
 * Defines the contract for projectiles aimed at a target actor. A projectile is set up from
 * movement info, then activated with an owner and a target, optionally with damage and a
 * direction. Arrival is reported through OnArrived.
 */
using System;
using Common.StaticData;
using Common.StaticData.Skill.Projectile;
using Effect;
using UnityEngine;
using Utility;
using Random = UnityEngine.Random;

namespace Projectile
{
    public abstract class TargetProjectile : ProjectileBase
    {
        public delegate void OnArrivedFunc(ActorBase target, Vector3 Position, float damage);
        public OnArrivedFunc OnArrived;

        public abstract void Init(IProjectileMove info);
        public abstract void Active(ActorBase owner, ActorBase target);
        public abstract void Active(ActorBase owner, ActorBase target, float damage, Vector3 dir);
    }
}
