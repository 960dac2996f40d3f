/*
 * App store handler for Export packages. It decodes the downloaded file from Base64 in place
 * through AppServiceImporter.ConvertBase64File and reports it handled without changing the
 * project.
 */
using System.ComponentModel.Composition;
using Zenranix.Modeler.AppStoreIntegration;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.WindowsShell;

namespace Zenranix.Modeler.Integration.AppServices
{
    [Export(typeof(IAppStoreTypeHandler))]
    public class AppServiceFromConsumerPackageImporter : IAppStoreTypeHandler
    {
        public AppType HandledType { get { return AppType.Export; } }

        public bool Handle(IProject project, HandlerInfo info)
        {
            AppServiceImporter.ConvertBase64File(info.FilePath);
            // Returns true once decoding succeeds; a decoding exception is not caught here.
            return true;
        }
    }
}
