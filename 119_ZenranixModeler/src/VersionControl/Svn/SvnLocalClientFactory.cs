/*
 * Creates SharpSvn clients. It registers the application name and numeric version with SharpSvn
 * before each client is built, then wraps the client in an SvnClientAdapter behind ISvnClient.
 */
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using SharpSvn;

namespace Zenranix.Modeler.VersionControl.Svn
{
    [Service]
    internal class SvnLocalClientFactory : ISvnLocalClientFactory
    {
        public ISvnClient CreateLocalClient()
        {
            return new SvnClientAdapter(CreateClient());
        }

        internal static SvnClient CreateClient()
        {
            SvnClient.AddClientName("ZenranixModeler", ModelerVersion.GetNumericVersion());
            return new SvnClient();
        }
    }
}
