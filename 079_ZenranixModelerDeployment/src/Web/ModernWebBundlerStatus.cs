namespace Zenranix.Modeler.Deployment.Web
{
    /// <summary>
    /// A status reported by the web client bundler while it runs: it started a bundle, finished
    /// it, failed with an error, or its process ended.
    /// </summary>
    public abstract class ModernWebBundlerStatus
    {
        private ModernWebBundlerStatus()
        {
        }

        public sealed class Start : ModernWebBundlerStatus
        {
        }

        public sealed class Success : ModernWebBundlerStatus
        {
        }

        public sealed class Error : ModernWebBundlerStatus
        {
            public Error(ClientBundlerError clientBundlerError)
            {
                ClientBundlerError = clientBundlerError;
            }

            public ClientBundlerError ClientBundlerError { get; }
        }

        public sealed class Exit : ModernWebBundlerStatus
        {
            public Exit(int exitCode)
            {
                ExitCode = exitCode;
            }

            public int ExitCode { get; }
        }
    }

    /// <summary>
    /// The error the bundler reports: a one-line summary and the full text.
    /// </summary>
    public class ClientBundlerError
    {
        public string ShortMessage { get; set; }

        public string Message { get; set; }
    }

    /// <summary>
    /// Peak memory figures of the bundler process, in bytes.
    /// </summary>
    public class ModernWebBundlerMemoryUsage
    {
        public ModernWebBundlerMemoryUsage(long peakVirtualMemorySize64, long peakPagedMemorySize64, long peakWorkingSet64)
        {
            PeakVirtualMemorySize64 = peakVirtualMemorySize64;
            PeakPagedMemorySize64 = peakPagedMemorySize64;
            PeakWorkingSet64 = peakWorkingSet64;
        }

        public long PeakVirtualMemorySize64 { get; }

        public long PeakPagedMemorySize64 { get; }

        public long PeakWorkingSet64 { get; }
    }
}
