/*
 * Builds a WebBrowserHandler by resolving each of its five dependencies from the global service
 * locator, for callers that cannot supply them by injection.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Controls.WebBrowser.Windows
{
    public static class LegacyWebBrowserHandlerFactory
    {
        public static WebBrowserHandler LegacyCreateHandler()
        {
            var modelerVersionProvider = ServiceLocator.Resolve<IModelerVersionProvider>();
            var applicationManager = ServiceLocator.Resolve<IApplicationManager>();
            var optionProvider = ServiceLocator.Resolve<IOptionProvider>();
            var urlCensor = ServiceLocator.Resolve<IUrlCensor>();
            var certificateValidator = ServiceLocator.Resolve<ICertificateValidator>();
            return new WebBrowserHandler(modelerVersionProvider, applicationManager, optionProvider, urlCensor, certificateValidator);
        }
    }
}
