/*
 * Serves embedded assembly resources through the modeler web server for request paths under
 * "/appstore/".
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebServer;

namespace Zenranix.Modeler.AppStore.Windows.Controls
{
#pragma warning disable 612
    /// <summary>
    /// Warning 612, use of an obsolete member, is silenced around this declaration.
    /// </summary>
    [Service]
    public class AppStoreWebServerHandler : AssemblyResourceWebServerHandler
#pragma warning restore 612
    {
        public AppStoreWebServerHandler(Zenranix.Modeler.Utility.Resources.IResourceManager resourceManager) : base(resourceManager)
        {
        }

        public override string Prefix { get { return "/appstore/"; } }
    }
}
