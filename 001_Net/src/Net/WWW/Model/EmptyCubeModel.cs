/*
 * Battery and empty-cube counters with their maximums. Only the battery model carries error fields
 * and a last-receive time.
 */
using System;

namespace Net.WWW.Model
{
    [Serializable]
    public class BatteryModel : DefaultResponseModel
    {
        public int count;
        public int maxCount;
        public DateTime lastReceive;
    }

    [Serializable]
    public class EmptyCubeModel
    {
        public int count;
        public int maxCount;
    }
}
