using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Common.NLog {
    public static class LogManager {
        /// <summary>
        /// Names the logger after the class whose code calls this.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Logger GetCurrentClassLogger() {
            var type = new StackFrame(1, false).GetMethod().DeclaringType;
            return new Logger(global::NLog.LogManager.GetLogger(type.FullName));
        }
    }
}
