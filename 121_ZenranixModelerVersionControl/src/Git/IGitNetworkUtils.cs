/*
 * Gives LibGit2Sharp proxy options per remote URL and a certificate check that returns acceptance
 * per host.
 */
using LibGit2Sharp;

namespace Zenranix.Modeler.VersionControl.Git
{
    public interface IGitNetworkUtils
    {
        ProxyOptions CreateProxyOptions(string remoteUrl);
        bool CertificateCheckHandler(Certificate cert, bool valid, string host);
    }
}
