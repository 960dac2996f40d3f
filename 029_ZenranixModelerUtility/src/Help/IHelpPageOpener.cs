using System;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.Help
{
    /// <summary>
    /// Page names are turned into full addresses by GetHelpPageUri, while full URLs are accepted as
    /// they stand.
    /// </summary>
    public interface IHelpPageOpener
    {
        /// <summary>
        /// Url for Support page
        /// </summary>
        Uri SupportPageUrl { get; }

        /// <summary>
        /// Url for troubleshooting page
        /// </summary>
        Uri TroubleshootingPageUrl { get; }

        /// <summary>
        /// This will open a help webpage in the default webbrowser. This is re-implemented here
        /// because it uses Zenranix.Modeler.Utility.Trees.WindowsFormsHelper
        /// and this project will not reference Zenranix.Modeler.Utility.Trees
        /// due to dependency issues.
        /// </summary>
        /// <param name="pageNameOrUrl">Name of the help page</param>
        /// <param name="formTitle">Title of the source form</param>
        void OpenHelpPage(string pageNameOrUrl, string formTitle = null);

        /// <summary>
        /// Returns target help page Uri
        /// </summary>
        /// <param name="pageNameOrUrl">Name of the help page</param>
        Uri GetHelpPageUri(string pageNameOrUrl);

        /// <summary>
        /// This will open a help webpage in the default webbrowser. This is re-implemented here
        /// because it uses Zenranix.Modeler.Utility.Trees.WindowsFormsHelper
        /// and this project will not reference Zenranix.Modeler.Utility.Trees
        /// due to dependency issues.
        /// </summary>
        /// <param name="howToName">Name of the help page</param>
        void OpenHowToPage(string howToName);

        /// <summary>
        /// Opens the support page in a browser.
        /// </summary>
        void OpenSupportPage();

        /// <summary>
        /// Opens the troubleshooting page in a browser.
        /// </summary>
        void OpenTroubleshootingPage();
    }
}
