using System;
using UnityEngine;

namespace Notification
{
    /// <summary>
    /// Android notification parameters class, which contains set of variables to set up notification
    /// </summary>
    public class AndroidParams
    {
        public int Id;

        /// <summary>
        /// Delay from scheduling until the notification shows.
        /// </summary>
        public TimeSpan Delay;

        public string Title;

        public string Message;

        public string Ticker;

        public AndroidIcon SmallIcon;

        public Color SmallIconColor;

        public string LargeIcon;

        /// <summary>
        /// Sound, vibration and light all default to on. Set them to false to silence the
        /// notification.
        /// </summary>
        public bool Sound = true;

        public bool Vibrate = true;

        public bool Light = true;
    }
}
