using LibGit2Sharp;

namespace Zenranix.Modeler.VersionControl.Git
{
    /// <summary>
    /// The served LibGit2Sharp carries the proxy inside the fetch, push and clone options instead of
    /// taking it as an extra argument: this copies the proxy that GitNetworkUtils made into them. A
    /// null proxy (a direct connection) leaves the options as they are.
    /// </summary>
    internal static class GitProxyOptionsExtensions
    {
        public static void CopyFrom(this ProxyOptions target, ProxyOptions source)
        {
            if (source == null)
            {
                return;
            }

            target.ProxyType = source.ProxyType;
            target.Url = source.Url;
            target.CertificateCheck = source.CertificateCheck;
            target.CredentialsProvider = source.CredentialsProvider;
        }
    }
}
