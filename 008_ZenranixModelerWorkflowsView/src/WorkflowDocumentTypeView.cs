/*
 * Registers workflows as a document type in the common category and supplies their explorer name,
 * icons and creation flow. Each workflow opens in a tabbed editor built from the injected
 * services. Creating a workflow may first show a getting-started dialog. It then asks for a name,
 * and it creates the workflow and sends an analytics event only if a name comes back. The
 * call-workflow flag is read once in the constructor, so every editor this instance creates gets
 * that same value.
 */
using System;
using System.Linq;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Workflows.View.Analytics;
using Zenranix.Modeler.Workflows.View.ViewModel;
using Zenranix.Modeler.WebEditors.Pool;

namespace Zenranix.Modeler.Workflows.View
{
    [Service]
    public class WorkflowDocumentTypeView : NamedDocumentTypeView<Workflow>, IDocumentViewProvider, IUseCustomExplorerName
    {
        /// <summary>
        /// Turned into a string and compared with each App Store module's package id to tell
        /// whether the project already contains this package.
        /// </summary>
        internal const int WORKFLOW_COMMONS_PACKAGE_ID = 117066;

        private readonly IWorkflowViewRegistry viewRegistry;
        private readonly IDevSettingsProvider devSettingsProvider;
        private readonly IIconManager iconManager;
        private readonly IProjectManager projectManager;
        private readonly IStorageUI storageUI;
        private readonly IToolWindowManager toolWindowManager;
        private readonly IClipboard clipboard;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IActiveProblemsManager problemsManager;
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly IWebEditorPool webEditorPool;
        private readonly IConflictStatusBarFactory conflictStatusBarFactory;
        private readonly IUrlResolver urlResolver;
        /// <summary>
        /// True only when the ShowCallWorkflowActionFeatureFlag switch was given on the command
        /// line; it is passed unchanged to each editor.
        /// </summary>
        private readonly bool showCallWorkflow;

        #region Constructor

        public WorkflowDocumentTypeView(IOptionProvider optionProvider,
            IWorkflowViewRegistry viewRegistry,
            IDevSettingsProvider devSettingsProvider,
            IIconManager iconManager,
            IProjectManager projectManager,
            IStorageUI storageUI,
            IToolWindowManager toolWindowManager,
            IClipboard clipboard,
            IModelerSettingsManager modelerSettingsManager,
            IActiveProblemsManager problemsManager,
            IAnalyticsEventManager analyticsEventManager,
            IWebEditorPool webEditorPool,
            IConflictStatusBarFactory conflictStatusBarFactory,
            IUrlResolver urlResolver)
        {
            this.viewRegistry = viewRegistry;
            this.devSettingsProvider = devSettingsProvider;
            this.iconManager = iconManager;
            this.projectManager = projectManager;
            this.storageUI = storageUI;
            this.toolWindowManager = toolWindowManager;
            this.clipboard = clipboard;
            this.modelerSettingsManager = modelerSettingsManager;
            this.problemsManager = problemsManager;
            this.analyticsEventManager = analyticsEventManager;
            this.webEditorPool = webEditorPool;
            this.conflictStatusBarFactory = conflictStatusBarFactory;
            this.urlResolver = urlResolver;
            this.showCallWorkflow = optionProvider.Options.IsOptionSpecified<ShowCallWorkflowActionFeatureFlag>();
        }

        #endregion

        #region IUseCustomExplorerName Members

        string IUseCustomExplorerName.CustomName
        {
            // Shown in the project explorer instead of the plain type name, and matches the title
            // of the add-workflow name prompt.
            get { return "Workflow (Beta)"; }
        }

        #endregion IUseCustomExplorerName Members

        #region NamedDocumentTypeView<Workflow> Members

        public override float Weight
        {
            get { return 4; }
        }

        public override INamedDocumentCategory Category
        {
            get { return DocumentTypeRegistry.CommonCategory; }
        }

        #endregion NamedDocumentTypeView<Workflow> Members

        Type IDocumentViewProvider.DocumentType
        {
            // Returns the Type inherited from the base view, which ties this provider to Workflow
            // documents.
            get { return Type; }
        }

        public override Image EtoIcon
        {
            get
            {
                return EtoIcons.Workflow;
            }
        }

        public override System.Drawing.Image Icon
        {
            get
            {
                return Icons.Workflow;
            }
        }

        protected override Option<Workflow> CreateDocument(IFolder container, string suggestedName = null)
        {
            var settings = modelerSettingsManager.Settings;
            // Only App Store modules are checked, and the match needs the exact decimal text of
            // the constant, because package ids are compared as strings.
            var hasWorkflowCommonsPackageInProject = container.GetProject().GetModules(ModuleCategory.AppStore).Any(m => m.AppStorePackageId == WORKFLOW_COMMONS_PACKAGE_ID.ToString());
            // The dialog shows only while the setting is on and the package is missing. It appears
            // before the name prompt, so it still shows if the user then cancels.
            if (settings.ShowWorkflowGettingStarted && !hasWorkflowCommonsPackageInProject)
            {
                DialogUtils.ShowEtoDialog(new WorkflowGettingStartedDialog(settings, urlResolver));
            }

            // AskUserForName yields an Option, and Select runs only when a name was entered. A
            // cancelled prompt creates no workflow and sends no event.
            return AskUserForName(container, "Add Workflow (Beta)", suggestedName)
                .Select(name =>
                {
                    var workflow = WorkflowUtils.CreateWorkflow(container, name);
                    // The event is passed as a lambda, so it is built only when the manager
                    // invokes it, and the workflow already exists by then.
                    analyticsEventManager.SendEvent(() => new WorkflowCreatedAnalyticsEvent(workflow));
                    return workflow;
                });
        }

        /// <summary>
        /// Workflows always open in a tab, which is why CreateModalEditor throws.
        /// </summary>
        public bool HasModalEditor => false;

        public bool IsEnabled => true;

        public ITabbedEditor CreateTabbedEditor(IDocument document)
        {
            // The document must be a Workflow, because the direct cast throws InvalidCastException
            // for any other type.
            return new WorkflowEditor(
                workflow: (Workflow)document,
                pool: webEditorPool,
                viewRegistry: viewRegistry,
                iconManager: iconManager,
                devSettingsProvider: devSettingsProvider,
                projectManager: projectManager,
                storageUI: storageUI,
                toolWindowManager: toolWindowManager,
                clipboard: clipboard,
                modelerSettingsManager: modelerSettingsManager,
                problemsManager: problemsManager,
                analyticsEventManager: analyticsEventManager,
                conflictStatusBarFactory: conflictStatusBarFactory,
                showCallWorkflowAction: showCallWorkflow
            );
        }

        public ModalEditorControl CreateModalEditor(IDocument document, FocusInfo focusInfo, bool isNew = false)
        {
            // Any call here is an error, because HasModalEditor is false for this document type.
            throw new InvalidOperationException("Attempting to create a modal editor for a document with a tabbed editor.");
        }

        /// <summary>
        /// Nothing runs after opening; all setup happens in the editor built by CreateTabbedEditor.
        /// </summary>
        public void AfterEditorOpened(IDocument document, bool isNew)
        {
        }
    }
}
