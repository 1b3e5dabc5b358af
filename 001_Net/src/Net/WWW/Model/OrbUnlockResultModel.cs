/*
 * Response model with a slot index and its open time.
 */
using Common;
using System;
using UnityEngine;

namespace Net.WWW.Model
{
    [Serializable]
    public class OrbUnlockResultModel : DefaultResponseModel
    {
        public int SlotIndex;
        public DateTime OpenTime;
    }
}
