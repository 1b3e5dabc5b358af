// Stands in for the Unity engine's SystemInfo.
using System;

namespace UnityEngine
{
    public static class SystemInfo
    {
        /// <summary>The same on every run on this machine and account.</summary>
        public static string deviceUniqueIdentifier
        {
            get { return Environment.MachineName + "-" + Environment.UserName; }
        }
    }
}
