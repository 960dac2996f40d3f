/*
 * Builds documentation addresses by appending a page name to a fixed reference-guide or how-to
 * base and hands them to an injected IUrlOpener to open. The same file declares the
 * IHelpPageOpener, IImageRegistryService and IUrlOpener interfaces.
 */
using System;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility
{
    [Service]
    public class HelpPageOpener : IHelpPageOpener
    {
        private const string HELP_BASE_URL = "https://docs.zenranix.com/refguide7/";
        private const string HOWTO_BASE_URL = "https://docs.zenranix.com/howto7/";

        private readonly IUrlOpener urlOpener;

        /// <summary>
        /// Rejects a null opener at construction, so the open methods never dereference null.
        /// </summary>
        public HelpPageOpener([NotNull] IUrlOpener urlOpener)
        {
            if (urlOpener == null)
            {
                throw new ArgumentNullException("urlOpener");
            }
            this.urlOpener = urlOpener;
        }

        public void OpenHelpPage(string pageName)
        {
            // Only the empty string falls back to "Modeler"; a null name passes through, and
            // string.Format renders it as empty, giving the bare base address.
            if (pageName == "")
            {
                pageName = "Modeler";
            }
            
            this.urlOpener.OpenUrlWithModelerQuery(string.Format("{0}{1}", HELP_BASE_URL, pageName));
        }

        public void OpenHowToPage(string howToName)
        {
            // No default here, so an empty or null name yields the bare how-to base.
            this.urlOpener.OpenUrlWithModelerQuery(string.Format("{0}{1}", HOWTO_BASE_URL, howToName));
        }
    }

    public interface IHelpPageOpener
    {
        void OpenHelpPage(string pageName);

        void OpenHowToPage(string howToName);
    }

    public interface IImageRegistryService
    {
        System.Drawing.Image Get(object obj);
    }

    public interface IUrlOpener
    {
        void OpenUrlWithModelerQuery(string url);

        void OpenUrl(string url);

        void OpenDeveloperPortal();

        void OpenProjectDashboard(string sprintrProjectId);

        void OpenProfile();

        string GetHomeLink(string prefix, string postfix);
    }
}
