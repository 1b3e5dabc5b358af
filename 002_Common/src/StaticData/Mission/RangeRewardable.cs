/*
 * Mission data that reports its reward ids as a pair of ints.
 */
using System;

namespace Common.StaticData.Mission {
    public interface RangeRewardable {
        Tuple<int, int> GetRewardIdRange();
    }
}
