/*
 * One orb slot: its index, orb id, open time and state.
 */
using System;

namespace Net.WWW.Model
{
    [Serializable]
    public class OrbInfoModel
    {
        public int SlotIndex;
        public int OrbId;
        public DateTime OpenTime;
        public Types.OrbState State;
    }
}
