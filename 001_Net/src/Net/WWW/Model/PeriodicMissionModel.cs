/*
 * A periodic mission's id, completed and remaining counts, and last-receive time.
 */
using System;

namespace Net.WWW.Model
{
    public class PeriodicMissionModel : DefaultResponseModel
    {
        public int id;
        public int completeCount;
        public int remainCount;
        public DateTime lastReceive;
    }
}
