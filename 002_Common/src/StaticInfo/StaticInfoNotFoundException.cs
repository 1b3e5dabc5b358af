/*
 * Exception for an absent static-data key; its message names type T and the key and is logged at
 * Fatal level on construction.
 */
using System;
using Common.NLog;
using Logger = Common.NLog.Logger;

namespace Common.StaticInfo {
    public class StaticInfoNotFoundException<T> : Exception {
        Logger _logger = LogManager.GetCurrentClassLogger();

        public StaticInfoNotFoundException(string key) : base(string.Format("Type : {0} not found with key [{1}]", typeof (T).ToString(), key)) {
            _logger.Fatal(Message);
        }
    }
}
