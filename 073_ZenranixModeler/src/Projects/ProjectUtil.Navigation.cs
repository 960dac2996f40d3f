using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.WebUI.Navigation;

namespace Zenranix.Modeler.Projects
{
    public static partial class ProjectUtil
    {
        /// <summary>
        /// The navigation document of the project (its profiles, menus and home pages): one of the
        /// project documents; null when the project holds none.
        /// </summary>
        public static NavigationDocument GetNavigation(this IProject project)
        {
            return project.ProjectDocuments.OfType<NavigationDocument>().FirstOrDefault();
        }
    }
}
