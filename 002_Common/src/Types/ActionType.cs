/*
 * Fourteen action kinds, numbered 0 to 13 in declaration order, since none has an explicit value.
 */
namespace Common.Types {
    public enum ActionType {
        Slash,
        Bomb,
        ChainSlash,
        Laser,
        Rush,
        SummonMinion,
        GrabMove,
        LockOnLaser,
        MpGain,
        PushArea,
        TouchBuff,
        GiveShield,
        Missile,
        ShotMonster
    }
}
