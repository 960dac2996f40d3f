using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.WebUI.Navigation;

namespace Zenranix.Modeler.WebUI.Projects
{
    public static partial class ProjectUtil
    {
        /// <summary>
        /// The project's navigation document: a project document, one per project, like the
        /// project settings.
        /// </summary>
        public static NavigationDocument GetNavigation(this IProject project)
        {
            return project.ProjectDocuments.OfType<NavigationDocument>().First();
        }

        /// <summary>
        /// Whether the project is a native mobile app: its navigation has a native profile.
        /// </summary>
        public static bool IsNativeApp(this IProject project)
        {
            return project.GetNavigation().NativeProfiles.Any();
        }
    }
}
