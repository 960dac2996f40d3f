/*
 * Registers the base resource handler under the "/sso/" prefix and passes the resource manager
 * through to it.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebServer;

namespace Zenranix.Modeler.UserManagement
{
    [Service]
    public class SsoWebServerHandler : AssemblyResourceWebServerHandler
    {
        public SsoWebServerHandler(Utility.Resources.IResourceManager resourceManager) : base(resourceManager)
        {
        }

        public override string Prefix => "/sso/";
    }
}
