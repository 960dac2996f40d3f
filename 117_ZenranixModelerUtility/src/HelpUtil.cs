using Zenranix.Modeler.Utility.Help;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// The name the program goes by in its messages, and the opening of help pages for callers that
    /// are handed no help page opener.
    /// </summary>
    public static class HelpUtil
    {
        public const string ApplicationName = "Zenranix Studio Pro";

        /// <summary>
        /// Opens the help page of that name (or URL) with the program's help page opener.
        /// </summary>
        public static void OpenHelpPage(string pageNameOrUrl)
        {
            DIContainer.ServiceLocator.ObsoleteResolve<IHelpPageOpener>().OpenHelpPage(pageNameOrUrl);
        }
    }
}
