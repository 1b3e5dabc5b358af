using System;

namespace DynamicInfo
{
    /// <summary>
    /// A matched player as the lobby's matching reply names them.
    /// </summary>
    [Serializable]
    public class SimplePlayerInfo
    {
        public long oidAccount;
    }
}
