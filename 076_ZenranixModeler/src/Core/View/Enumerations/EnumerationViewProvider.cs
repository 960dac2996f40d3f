/*
 * Provides the modal editor for enumeration documents. It receives the needed services through its
 * constructor and, each time a properties spec is requested, passes them with the project
 * manager's current project into a new EnumerationForm.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Enumerations
{
    [Service]
    internal class EnumerationViewProvider : ModalDocumentViewProvider<Enumeration>
    {
        private readonly IDialogs dialogs;
        private readonly IDocumentViewManager documentViewManager;
        private readonly IProjectManager projectManager;
        private readonly IUsageFinder usageFinder;
        private readonly IMxImageCache mxImageCache;
        private readonly IDialogManager dialogManager;
        private readonly IRenamer renamer;

        public EnumerationViewProvider(IDialogs dialogs, IDocumentViewManager documentViewManager, IProjectManager projectManager, IUsageFinder usageFinder, IModalEditorUI modalEditorUI, IMxImageCache mxImageCache, IDialogManager dialogManager, IRenamer renamer)
          : base(modalEditorUI)
        {
            this.dialogs = dialogs;
            this.documentViewManager = documentViewManager;
            this.projectManager = projectManager;
            this.usageFinder = usageFinder;
            this.mxImageCache = mxImageCache;
            this.dialogManager = dialogManager;
            this.renamer = renamer;
        }

        /// <summary>
        /// The project is read on every call, so each form is built against the project open at
        /// that moment rather than one captured at construction.
        /// </summary>
        protected override IModalPropertiesSpec CreatePropertiesSpec(Enumeration document) => (IModalPropertiesSpec)new EnumerationForm(document, this.projectManager.Project, this.dialogs, this.documentViewManager, this.usageFinder, this.mxImageCache, this.dialogManager, this.renamer);
    }
}
