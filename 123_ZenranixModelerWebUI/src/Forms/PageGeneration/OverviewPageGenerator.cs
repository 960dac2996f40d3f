/*
 * Declares two services for generated pages: one adds or removes pages in a project's navigation
 * profile, each page paired with a language code, and one generates overview pages for a module's
 * entities and returns a folder.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Variables;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets;

namespace Zenranix.Modeler.WebUI.Forms.PageGeneration {
    public interface INavigationGenerationService {
        /// <summary>
        /// params lets callers pass any number of language-code and page pairs, including none.
        /// </summary>
        void AddPagesToNavigationProfile(IProject project, params (string languageCode, Page page)[] pages);
        void RemovePagesFromNavigationProfile(IProject project, params (string languageCode, Page page)[] pages);
    }

    public interface IOverviewPagesGenerator {
        IFolder GenerateOverviewPages(IModule module, IEnumerable<IEntity> entities, string languageCode, bool generateIndex, Layout contentLayout, Layout popupLayout, IEnumerable<IConcreteFolder> foldersToBeDeleted = null);
    }
}
