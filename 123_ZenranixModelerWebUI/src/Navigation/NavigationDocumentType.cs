// The document type of the app's navigation, written from its callers: every app has one navigation document
// (ProjectUtil.GetNavigation, the navigation profiles and the page checks read it), and a project gets its project
// documents from the registered project document types, as it gets its security and system texts.
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Navigation
{
    [Service]
    internal class NavigationDocumentType : ProjectDocumentType<NavigationDocument>
    {
        public override ProjectDocument CreateDocument(IProject project)
        {
            return new NavigationDocument(project);
        }

        public override float Weight => 3;

        public override LocalizableString Name => "Navigation";

        public override bool HasUserInterfaceTexts => true;
    }
}
