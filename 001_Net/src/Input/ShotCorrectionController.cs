/*
 * Keeps a timed history of aim directions and decides, through Get, which direction a shot uses.
 * Clear empties the history and restarts the timing windows. Set appends a sample and updates a
 * lock, which applies only when the user config enables guide-line locking. While locked, Get
 * returns LockDirection. Otherwise Get compares the newest direction with the earliest nonzero
 * sample inside the correction window and returns the older one when they differ too much. Sample
 * times are compared with Time.time, and every threshold comes from ArrowInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Common;

namespace Input
{
    public class ShotCorrectionController
    {
        private float _clearTime = 0f;
        private List<Tuple<float, Vector3>> _directionsByTime = new List<Tuple<float, Vector3>>();
        /// <summary>
        /// Captured once at construction, so this object keeps the ArrowInfo that existed then.
        /// </summary>
        private Common.StaticData.ArrowInfo _arrowInfo = Common.StaticInfo.StaticInfoManager.Instance.ArrowInfo;

        public ShotCorrectionController()
        {}

        public bool IsLocked { get; private set; }
        public Vector3 LockDirection { get; private set; }
        public float LockValidTime { get; private set; }

        public void Clear()
        {
            _directionsByTime.Clear();
            IsLocked = false;
            _clearTime = Time.time;
        }

        public void Set(float time, Vector3 direction)
        {
            _directionsByTime.Add(new Tuple<float, Vector3>(time, direction));

            RefreshLocked();
        }

        public Vector3 Get()
        {
            if (_directionsByTime.Count == 0)
            {
                Debug.LogError("No direction data!");
                return Vector3.zero;
            }

            if (IsLocked)
                return LockDirection;

            var currentDirection = _directionsByTime[_directionsByTime.Count - 1].Item2;
            var verifyTime = _arrowInfo.Correction.VerifyTime;
            var verifyStartTime = Time.time - verifyTime;
            // Example: with Correction.VerifyTime 0.2 at Time.time 5.0 and samples at 4.75, 4.85
            // and 4.95, the earliest sample after 4.8, the one at 4.85, is compared with the
            // newest.
            var correctionPair = _directionsByTime.Find((pair) => pair.Item1 > verifyStartTime);
            if (correctionPair == null)
                return currentDirection;

            var index = _directionsByTime.IndexOf(correctionPair);
            // Zero-length samples are skipped forward to the first usable direction inside the
            // window.
            while (correctionPair.Item2 == Vector3.zero && index < _directionsByTime.Count - 1)
            {
                correctionPair = _directionsByTime[++index];
            }
            if (correctionPair.Item2 == Vector3.zero)
            {
                Debug.LogError("Valid direction data not found!");
                return Vector3.zero;
            }

            var correctionDirection = correctionPair.Item2;
            var diffrence = Vector3.Angle(correctionDirection, currentDirection);
            if (diffrence > _arrowInfo.Correction.AllowableAngle)
            {
                Debug.Log(string.Format("[ShotCorrection]Diff Angle : {0} OriginDirection : {1} FinalDirection : {2}", diffrence, correctionDirection.ToString("G4"), currentDirection.ToString("G4")) + string.Format(" Total Count : {0} Used Index : {1}", _directionsByTime.Count, index));
                return correctionDirection;
            }

            return currentDirection;
        }

        private void RefreshLocked()
        {
            if (GameManager.Instance.UserConfig.GuideLineLockEnable == false)
                return;

            if (_directionsByTime.Count == 0)
                return;

            var currentDirection = _directionsByTime[_directionsByTime.Count - 1].Item2;
            if (IsLocked)
            {
                // While locked, each frame that still meets the lock condition moves LockValidTime
                // forward.
                if (IsLockVaild())
                {
                    LockValidTime = Time.time;
                }

                var lockElapsedTime = Time.time - LockValidTime;
                var diffAngle = Vector3.Angle(currentDirection, LockDirection);
                // Unlocking needs both conditions: the lock has been invalid longer than
                // InvalidLockElapsedTime and the aim has turned more than MinDiffAngle away from
                // LockDirection.
                if (lockElapsedTime > _arrowInfo.Unlock.InvalidLockElapsedTime
                    && diffAngle > _arrowInfo.Unlock.MinDiffAngle)
                {
                    IsLocked = false;
                    // Resetting _clearTime makes a new lock wait another Lock.VerifyTime.
                    _clearTime = Time.time;
                }
            }
            else 
            {
                if (IsLockVaild())
                {
                    IsLocked = true;
                    LockDirection = currentDirection;
                    LockValidTime = Time.time;
                }
            }
        }

        private bool IsLockVaild()
        {
            var currentDirection = _directionsByTime[_directionsByTime.Count - 1].Item2;

            var verifyTime = _arrowInfo.Lock.VerifyTime;
            // No lock is possible within Lock.VerifyTime seconds after Clear or an unlock.
            if (_clearTime + verifyTime > Time.time)
                return false;

            // Only samples inside the window are checked, and the newest sample is excluded. If
            // none qualify, the max stays at float.MinValue and the test passes.
            var maxDiffAngle = float.MinValue;
            for (int i = 0; i < _directionsByTime.Count - 1; ++i)
            {
                var pair = _directionsByTime[i];
                if (pair.Item1 < Time.time - _arrowInfo.Lock.VerifyTime)
                    continue;

                var diffAngle = Vector3.Angle(currentDirection, _directionsByTime[i].Item2);
                if (diffAngle > maxDiffAngle)
                {
                    maxDiffAngle = diffAngle;
                } 
            }

            if (maxDiffAngle < _arrowInfo.Lock.MaxDiffAngle)
                return true;

            return false;
        }
    }
}
