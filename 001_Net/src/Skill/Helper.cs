using System;
using Projectile;
using UnityEngine;

namespace Skill
{
    public static class Helper
    {
        /// <summary>
        /// Adds the projectile that flies as the given move data type says: a homing missile for
        /// Homing, an arc for Parabolic.
        /// </summary>
        public static TargetProjectile AddComponentByType(GameObject gameObject, Type staticDataType)
        {
            return staticDataType == typeof(Common.StaticData.Skill.Projectile.Homing)
                ? (TargetProjectile)gameObject.AddComponent<HomingMissile>()
                : gameObject.AddComponent<Projectile.Parabolic>();
        }

        public static Vector3 Convert(this Common.Logic.Vector3 vector)
        {
            return new Vector3(vector.X, vector.Y, vector.Z);
        }
    }
}
