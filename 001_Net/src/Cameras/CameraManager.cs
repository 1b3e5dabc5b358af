using System;
using System.Collections;
using Common.StaticData;
using Common.StaticInfo;
using DynamicInfo;
using UnityEngine;
using Utility;

namespace Cameras
{
    /// <summary>
    /// The arena's cameras; the director moves them for the arena's scenes.
    /// </summary>
    public class CameraManager : SingletonMonoBehaviour<CameraManager>
    {
        public CameraDirector Director { get; } = new CameraDirector();

        /// <summary>
        /// The camera of the loaded stage.
        /// </summary>
        public Camera GetActiveCamera()
        {
            return Camera.main;
        }

        public class CameraDirector
        {
            /// <summary>
            /// Moves the camera in to the arena as the design data says, then calls onFinish.
            /// </summary>
            public void ZoomIn(Action onFinish)
            {
                Instance.StartCoroutine(Move(StaticInfoManager.Instance.DirectingInfo.Camera.ZoomIn, onFinish));
            }

            private static IEnumerator Move(DirectingInfo.CameraMoveInfo move, Action onFinish)
            {
                yield return new WaitForSeconds(move.StartTime);
                var camera = Instance.GetActiveCamera().transform;
                var start = new Vector3(move.StartPosition.X, move.StartPosition.Y, move.StartPosition.Z);
                var end = new Vector3(move.EndPosition.X, move.EndPosition.Y, move.EndPosition.Z);
                // The moves are Black's; a White player looks at the board from its own side, the
                // moves and the view turned half a turn around the vertical axis.
                if (MyInfo.Instance.IsOurTeam(Dratavex.Network.Protocol.TeamType.White))
                {
                    var turn = Quaternion.AngleAxis(180f, Vector3.up);
                    start = turn * start;
                    end = turn * end;
                    camera.rotation = turn * camera.rotation;
                }
                for (var time = 0f; time < move.Time; time += Time.deltaTime)
                {
                    camera.position = start + (end - start) * (time / move.Time);
                    yield return null;
                }
                camera.position = end;
                onFinish();
            }
        }
    }
}
