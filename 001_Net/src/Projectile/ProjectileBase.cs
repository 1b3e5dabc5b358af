/*
 * Declares an empty abstract base class for projectile components.
 */
using Common.StaticData;
using Common.StaticData.Skill.Projectile;
using UnityEngine;

namespace Projectile
{
    public abstract class ProjectileBase : MonoBehaviour
    {
        
    }
}
