using Zenranix.Common;
using Zenranix.Modeler.Utility;
using System;
using DIContainer = Zenranix.Modeler.Utility.DIContainer; // DIContainer.ServiceLocator

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Utils
{
    public static class PerformanceBotDocumentationHelper
    {
        private static readonly IUrlResolver urlResolver = DIContainer.ServiceLocator.Resolve<IUrlResolver>();

        /// <summary>
        /// Full https links are used unchanged. Anything else is treated as a help page name and
        /// resolved to an absolute help URL.
        /// </summary>
        public static Uri ConvertUrlOrHelpPageToUrl(string urlOrHelpPage)
        {
            if (IsInternetUrl(urlOrHelpPage))
            {
                return new Uri(urlOrHelpPage);
            }

            return urlResolver.GetAbsoluteHelpPageUrl(urlOrHelpPage);
        }

        private static bool IsInternetUrl([NotNull] string urlOrHelpPage)
        {
            return urlOrHelpPage.StartsWith("https://");
        }
    }
}
