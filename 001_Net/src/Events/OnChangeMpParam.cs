/*
 * Carries Mp, MaxMp, the change and its reason, filled by object initializer.
 */
using Common.Types;

namespace Events
{
    public class OnChangeMpParam : EventParamType
    {
        public int Mp;
        public int MaxMp;
        public int Delta;
        public ChangeMpReason Reason;
    }
}
