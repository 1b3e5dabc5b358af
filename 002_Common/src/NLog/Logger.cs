namespace Common.NLog {
    /// <summary>
    /// Thin wrapper over an NLog logger, so callers need no NLog types of their own.
    /// </summary>
    public class Logger {
        readonly global::NLog.Logger _logger;

        internal Logger(global::NLog.Logger logger) {
            _logger = logger;
        }

        public void Debug(string message) {
            _logger.Debug(message);
        }

        public void Fatal(string message) {
            _logger.Fatal(message);
        }
    }
}
