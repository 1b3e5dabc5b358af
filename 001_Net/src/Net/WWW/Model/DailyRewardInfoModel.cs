/*
 * Holds an account's daily counters and works out when the daily reset falls. NextResetDaily finds
 * the first reset boundary at or after a given time. IsResetDaily reports whether the current UTC
 * time has passed that boundary, and the instance overloads use dtmUpdatedDaily.
 */
using System;
using UnityEngine;

namespace Net.WWW.Model
{
    [Serializable]
    public class DailyRewardInfoModel
    {
        public long oidAccount;

        public int numWinGold;

        public int numMatchElixir;

        public int numMatchCapsuleCount;

        public int matchHpElixir;
        
        public DateTime dtmUpdatedDaily;
        
        public static DateTime NextResetDaily(DateTime lastResetDaily, int timezone)
        {
            // Starts at midnight of the input's date shifted back by timezone hours, then steps
            // one day at a time until the boundary is not before the input. For example, input
            // 10:00 with timezone 9 starts at 15:00 on the previous day, and one step gives 15:00
            // on the input's own day. An input exactly on a boundary returns itself.
            DateTime nextResetDaily = lastResetDaily.Date.AddHours(-timezone);
            while (lastResetDaily > nextResetDaily)
            {
                nextResetDaily = nextResetDaily.AddDays(1);
            }
            return nextResetDaily;
        }
        
        public DateTime NextResetDaily(int timezone)
        {
            return NextResetDaily(dtmUpdatedDaily, timezone);
        }

        public static bool IsResetDaily(DateTime lastResetDaily, int timezone)
        {
            // The boundary is compared with DateTime.UtcNow, so the stored time is treated as UTC.
            return DateTime.UtcNow > NextResetDaily(lastResetDaily, timezone);
        }

        public bool IsResetDaily(int timezone)
        {
            return DateTime.UtcNow > NextResetDaily(timezone);
        }
    }
}
