/*
 * One keyframe of a movement path: world position, travel direction, scalar speed, and the
 * simulation frame at which it applies.
 */
using Common.Simulation;
using Common.StaticData;
using Common.StaticInfo;
using Common.Types;
using Effect;
using UnityEngine;
using UnityEngine.Scripting;
using Utility;

namespace Controllers
{
    [Preserve]
    public class PositionInfo
    {
        public Vector3 Position;
        public Vector3 Direction;
        public float Speed;
        public int FrameCount;
    }
}
