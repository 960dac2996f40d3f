/*
 * Creates debugger clients that share one user-agent string. The string is read from the version
 * provider once, when the factory is constructed.
 */
using System.Security;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Debugger
{
    [Service]
    internal class DebuggerClientFactory : IDebuggerClientFactory
    {
        private readonly string userAgent;

        public DebuggerClientFactory([NotNull] IModelerVersionProvider modelerVersionProvider)
        {
            this.userAgent = modelerVersionProvider.GetModelerUserAgent();
        }

        public IDebuggerClient CreateDebuggerClient(string url, SecureString password)
        {
            // Only the URL and password differ from one client to the next.
            return new DebuggerClient(url, password, this.userAgent);
        }
    }
}
