/*
 * Creates and discards one instance each of a set of data, projectile and skill types when the
 * scene starts, so their constructors are referenced from code. Under ahead-of-time compilation a
 * generic type such as ListWrapper<OrbInfo> only gets compiled code when a concrete use of it
 * exists, and this method supplies that use. Adding a type that needs the same treatment means
 * adding another line here.
 */
using System;
using Common;
using Common.StaticData;
using Common.StaticData.Actor;
using static Common.StaticData.DamageInfo;
using Common.StaticData.Shop;
using Common.StaticData.Skill.Projectile;
using Common.SkillTooltip;
using Object = UnityEngine.Object;

public class ForceAot : UnityEngine.MonoBehaviour
{
    // AOT 대비 코드....이걸 붙여야 동작 가능한 List 조합,...

    private void Start()
    {
        new ActorInfo();
        new Homing();
        new Parabolic();
        new ListWrapper<OrbInfo>();
        new EventInfo();
        new DeadMonsterInfo();
        new TurnInfo();
        // The skill constructors get null, 0 and false only to satisfy their signature; each
        // result is discarded.
        new AlchemistSkill(null, default(int), default(bool));
        new Betray(null, default(int), default(bool));
        new BoomShot(null, default(int), default(bool));
        new ChainFireBall(null, default(int), default(bool));
        new ChainLightning(null, default(int), default(bool));
        new ChangeSize(null, default(int), default(bool));
        new CountDownBomb(null, default(int), default(bool));
        new DelayedComboAction(null, default(int), default(bool));
        new HpDrain(null, default(int), default(bool));
        new KillStack(null, default(int), default(bool));
        new LightningManSkill(null, default(int), default(bool));
        new LockOnComboAction(null, default(int), default(bool));
        new LockOnLaser(null, default(int), default(bool));
        new LockOnMissile(null, default(int), default(bool));
        new LockOnMissileWithDamageArea(null, default(int), default(bool));
        new MiracleVision(null, default(int), default(bool));
        new MultiLockOnLaser(null, default(int), default(bool));
        new PickShield(null, default(int), default(bool));
        new PoisonArea(null, default(int), default(bool));
        new RestorePosition(null, default(int), default(bool));
        new SealComboAction(null, default(int), default(bool));
        new StatusDelta(null, default(int), default(bool));
        new Tornado(null, default(int), default(bool));
        new LightningRod(null, default(int), default(bool));
        
    }
}
