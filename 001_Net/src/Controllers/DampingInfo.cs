/*
 * Plain mutable holder for a speed, an elapsed time, and the lower and upper damping speeds.
 */
using Common.Simulation;
using Common.StaticInfo;
using Common.Types;
using UnityEngine;
using UnityEngine.Scripting;

namespace Controllers
{
    [Preserve]
    public class DampingInfo
    {
        public float Speed;
        public float PassedTime;
        public float MinDampingSpeed;
        public float MaxDampingSpeed;
    }

}
