using System.Runtime.CompilerServices;

namespace Zenranix.Modeler.Utility.Logging
{
    /// <summary>
    /// Static access to loggers for classes that are not injected; hands on to LogManagerImpl (NLog).
    /// </summary>
    public static class LogManager
    {
        /// <summary>
        /// A logger named after the calling class. NoInlining keeps this frame, so the implementation
        /// skips it and the caller's frame names the logger.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ILogger GetCurrentClassLogger()
        {
            return LogManagerImpl.GetCurrentClassLoggerImpl(2);
        }

        public static ILogger GetLogger(string name)
        {
            return LogManagerImpl.GetLoggerImpl(name);
        }
    }
}
