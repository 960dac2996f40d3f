/*
 * Declares operations for opening a URL given as a string or Uri, for opening profile, developer
 * portal and project dashboard pages, and for building a home link from a prefix and a postfix.
 */
using Zenranix.Common;
namespace Zenranix.Modeler.Utility
{
    public interface IUrlOpener
    {
        void OpenUrlWithModelerQuery(string url);
        
        void OpenUrlWithModelerQuery([NotNull] System.Uri uri);

        void OpenUrl(string url);

        void OpenDeveloperPortal();
        void OpenProjectDashboard(string sprintrProjectId);

        void OpenProfile();

        string GetHomeLink(string prefix, string postfix);
    }
}
