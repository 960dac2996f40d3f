/*
 * Provides the modeler's editing views for a published REST service. The tabbed editor builds a
 * PublishedRestServiceSpec and hands it to Init. It routes focus requests for operations,
 * resources, parameters and CORS settings to that spec or to popup dialogs, and it rebuilds its
 * contents whenever the local runner starts or stops. A property grid spec shows the service's
 * common and security settings. A separate operation form edits method, path, microflow, response
 * mapping, parameters and documentation. The form remembers the chosen export mapping across
 * method changes, and after it is shown it updates unknown microflow parameters and may open one
 * parameter in its grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Eto;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.TabbedEditors;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Integration.View.Rest;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.PropertyGrid;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Controls.Tree.Node;
using MoreLinq;

namespace Zenranix.Modeler.Integration.View
{
    /// <summary>
    /// Tabbed editor for one published REST service. It subscribes to the local runner's start and
    /// stop events on construction and releases them when closed.
    /// </summary>
    public class PublishedRestServiceEditor : UIFrameworkTabbedEditor
    {
        private readonly PublishedRestService publishedRestService;
        private readonly PublishedRestServiceSpec spec;
        private readonly IApplicationRootUrlProvider applicationRootUrlProvider;
        private readonly IRestOperationParameterUpdater parameterUpdater;
        private readonly ILocalRunner localRunner;

        public PublishedRestServiceEditor(
            PublishedRestService publishedRestService,
            IProjectManager projectManager,
            IStorageUI storageUI,
            IToolWindowManager toolWindowManager,
            IClipboard clipboard,
            IModelerSettingsManager modelerSettingsManager,
            IUIFrameworkControlFactory controlFactory,
            IApplicationRootUrlProvider applicationRootUrlProvider,
            IRestOperationParameterUpdater parameterUpdater,
            ILocalRunner localRunner,
            IDragDropHelper dragDropHelper,
            IDialogManager dialogManager,
            IConflictStatusBarFactory conflictStatusBarFactory)
            : base(publishedRestService, projectManager, storageUI, toolWindowManager, clipboard, modelerSettingsManager, controlFactory, conflictStatusBarFactory)
        {
            this.publishedRestService = publishedRestService;
            this.applicationRootUrlProvider = applicationRootUrlProvider;
            this.parameterUpdater = parameterUpdater;
            this.localRunner = localRunner;
            // The spec has to exist before Init, because Init receives it and the later
            // FocusElement calls go through it.
            spec = new PublishedRestServiceSpec(this.publishedRestService, applicationRootUrlProvider, parameterUpdater, dragDropHelper, dialogManager, storageUI);
            Init(spec);
            // Both runner events trigger a full rebuild, so the editor's contents are rebuilt each
            // time the local runtime starts or stops.
            localRunner.RuntimeStarted += SafeRebuildContents;
            localRunner.RuntimeStopped += SafeRebuildContents;
        }

        /// <summary>
        /// Unsubscribing here stops the runner from keeping a reference to a closed editor and
        /// calling back into it after it is gone.
        /// </summary>
        protected override void OnClosed()
        {
            localRunner.RuntimeStarted -= SafeRebuildContents;
            localRunner.RuntimeStopped -= SafeRebuildContents;
            base.OnClosed();
        }

        /// <summary>
        /// Runner events can still arrive after the editor has been disposed, so the rebuild is
        /// skipped in that case.
        /// </summary>
        private void SafeRebuildContents()
        {
            if (!IsDisposed)
                RebuildContents();
        }

        /// <summary>
        /// Checks the focused element in a fixed order: an operation, or a parameter owned by a
        /// published operation; then an int resource index; then a resource; then any other
        /// parameter; then CORS settings. Anything else goes to the base editor. Popups open only
        /// when focusInfo.OpenPopups is set.
        /// </summary>
        public override void FocusElement(FocusInfo focusInfo)
        {
            var focusItem = focusInfo.Element;
            if (focusItem is PublishedRestServiceOperation || (focusItem is RestOperationParameter parameter &&
                                                               parameter.Operation is PublishedRestServiceOperation))
            {
                // Resolves to the operation itself or to the parameter's owning operation. The
                // original focusItem is still passed to the dialog so it can open that parameter.
                var operation = (PublishedRestServiceOperation) (focusItem as PublishedRestServiceOperation ?? (focusItem as RestOperationParameter)?.Operation);
                spec.FocusElement(operation);
                if (focusInfo.OpenPopups)
                    FormSpecUtil.ShowEtoDialogInTransaction(new PublishedRestServiceOperationEditor(operation, applicationRootUrlProvider, parameterUpdater, focusItem), publishedRestService, "Edit operation");
                return;
            }

            // An int is read as a resource index, and a negative value focuses nothing. No return
            // follows, so the int also falls through to base.FocusElement; for example, index 2
            // focuses the third resource and then reaches the base call.
            if (focusItem is int resourceindex)
            {
                if (resourceindex >= 0)
                    spec.FocusElement(publishedRestService.Resources[resourceindex]);
            }
            if (focusItem is PublishedRestServiceResource resource)
            {
                spec.FocusElement(resource);
                if (focusInfo.OpenPopups)
                    FormSpecUtil.ShowEtoDialogInTransaction(new PublishedRestServiceResourceEditor(resource), publishedRestService, "Edit resource");
                return;
            }
            // Only parameters not owned by a PublishedRestServiceOperation get here, because the
            // first branch catches those. They are edited as authentication microflow parameters,
            // and without OpenPopups nothing happens.
            if (focusItem is RestOperationParameter restParam)
            {
                if (focusInfo.OpenPopups)
                {
                    var paramEditor = new AuthenticationMicroflowParameterEditor(publishedRestService);
                    paramEditor.Edit(restParam);
                }
                return;
            }
            if (focusItem is CorsConfiguration)
            {
                if (focusInfo.OpenPopups)
                    FormSpecUtil.ShowEtoDialogInTransaction(new CorsConfigurationEditor(publishedRestService.CorsConfiguration), publishedRestService, "edit CORS");
                return;
            }
            base.FocusElement(focusInfo);
        }

        /// <summary>
        /// Builds the connector tree from the project's entity nodes. When that tree is null, no
        /// connector data is returned. Message definition collections are expanded into their
        /// definitions, and those collections and the microflow documents are merged into the
        /// entity tree.
        /// </summary>
        public override IConnectorData GetConnectorData()
        {
            var projectNodes = Projects.Trees.Entities(publishedRestService, true, false);
            if (projectNodes == null)
                return null;
            var messageDefinitionMessageNodes = Projects.Trees.GetDocumentNodes<MessageDefinitionCollection>(publishedRestService, true);
            // Each collection node gets one child node per message definition, so individual
            // definitions show up under their collection.
            foreach (var collectionNode in messageDefinitionMessageNodes.Collect<MessageDefinitionCollection>())
            {
                collectionNode.AddRange(OpenCollectionNode(collectionNode));
            }

            var microflowNodes = Projects.Trees.GetDocumentNodes<IMicroflow>(publishedRestService, true);
            projectNodes.MergeNodes<MessageDefinitionCollection>(messageDefinitionMessageNodes);
            projectNodes.MergeNodes<Microflow>(microflowNodes);

            return new TreeConnectorData(projectNodes);
        }

        /// <summary>
        /// Assumes the node's Object is a MessageDefinitionCollection; the cast throws for any
        /// other object. It yields a node for each definition, carrying its name and image.
        /// </summary>
        private static IEnumerable<Node> OpenCollectionNode(INode collectionNode)
        {
            return ((MessageDefinitionCollection)collectionNode.Object).MessageDefinitions.Select(d => new Node(d, d.Name, d.Image, true, true));
        }
    }

    /// <summary>
    /// Property grid for the service itself, with a Common group and a Security group.
    /// </summary>
    public class PublishedRestServiceGridSpec : EmptyPropertyGridSpec<PublishedRestService>
    {
        private readonly PublishedRestService publishedRestService;

        public PublishedRestServiceGridSpec(PublishedRestService publishedRestService) : base(publishedRestService)
        {
            this.publishedRestService = publishedRestService;
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var commonGrp = grp.AddGroupBox("Common");
            // Has a getter only, so the name is shown here but cannot be edited.
            commonGrp.AddTextBox("Name")
                .Get(() => publishedRestService.Name);

            commonGrp.AddTextBox("Service name")
                .Get(() => publishedRestService.ServiceName)
                .Set(v => publishedRestService.ServiceName = v)
                .Validate(ValidateServiceName);

            commonGrp.AddTextBox("Version")
                .Get(() => publishedRestService.Version)
                .Set(v => publishedRestService.Version = v);

            commonGrp.AddTextBox("Public documentation")
                .Get(() => publishedRestService.Documentation)
                .Set(v => publishedRestService.Documentation = v)
                .SetEditorType(typeof(MarkdownEditor));

            var securityGrp = grp.AddGroupBox("Security");
            AddSecurityControls(securityGrp);
        }

        /// <summary>
        /// Returns null when the service name has any characters, even just whitespace. A null or
        /// empty name gives a blocking error.
        /// </summary>
        private Validation ValidateServiceName()
        {
            if (!string.IsNullOrEmpty(publishedRestService.ServiceName))
                return null;

            return Validation.BlockingError(ProblemDescriptions.CE0339__SERVICE_NAME_CANNOT_BE_EMPTY.Message);
        }

        private void AddSecurityControls(GroupBoxSpec securityGrp)
        {
            securityGrp.AddTextBox("Allowed roles")
                .Get(() => AllowedRolesString)
                .SetEditorType(typeof(ModuleRoleSelectorEditor));
        }

        /// <summary>
        /// With no allowed roles this shows "(none)". Otherwise it shows the Name of each id joined
        /// by ", ", for example two roles become "A, B".
        /// </summary>
        private string AllowedRolesString => publishedRestService.AllowedRoleIds.Count == 0
            ? "(none)"
            : string.Join(", ", publishedRestService.AllowedRoleIds.Select(uid => uid.Name));
    }

    internal partial class PublishedRestServiceOperationEditor : DefaultFormSpec
    {
        private readonly PublishedRestServiceOperation operation;
        private readonly IApplicationRootUrlProvider applicationRootUrlProvider;
        private readonly IRestOperationParameterUpdater parameterUpdater;
        /// <summary>
        /// The export mapping the form currently holds. It is seeded from the operation, updated by
        /// the export mapping selector and written back whenever the HTTP method changes.
        /// </summary>
        private ExportMappingIdentifier currentExportMappingId;
        private readonly object focusObject;
        /// <summary>
        /// Set in CollectControls and used by SelectMicroflow, so selecting a microflow depends on
        /// the controls having been collected first.
        /// </summary>
        private IUIFrameworkForm form;
        /// <summary>
        /// Created in AddParametersGridControl and used by FocusElement after the form is shown.
        /// </summary>
        private PublishedRestServiceOperationParametersGrid parametersGrid;

        public PublishedRestServiceOperationEditor(PublishedRestServiceOperation publishedRestServiceOperation, IApplicationRootUrlProvider applicationRootUrlProvider, IRestOperationParameterUpdater parameterUpdater, object focusObject = null)
        {
            operation = publishedRestServiceOperation;
            this.applicationRootUrlProvider = applicationRootUrlProvider;
            this.parameterUpdater = parameterUpdater;
            currentExportMappingId = operation.ExportMappingId;
            this.focusObject = focusObject;
        }

        public override string Title => $"Operation '{operation.LocationDescription}' in '{operation.Container.Container}'";

        public override string HelpPageName => operation.GetHelpPageName();

        public override void CollectControls(IGroup grp, IUIFrameworkForm control)
        {
            form = control;
            var formGrp = grp.AddTabControl();
            var operationPg = formGrp.AddTabPage("General");

            operationPg.AddComboBoxEnum<HttpMethod>("&Method")
                .Get(() => operation.HttpMethod)
                .Set(v =>
                {
                    operation.HttpMethod = v;
                    // Reassigns the remembered export mapping right after the method. Whatever the
                    // method setter did to ExportMappingId, the operation ends up with the mapping
                    // the form last held.
                    operation.ExportMappingId = currentExportMappingId;
                });

            operationPg.AddTextBox("&Operation path")
                .Get(() => operation.Path)
                .Set(v => operation.Path = v)
                .Validate(ValidateOperationPath);

            // Read-only. It is computed from the application root URL of the operation's project,
            // so it follows path and method edits.
            operationPg.AddTextBox("&Example location")
                .Get(() => operation.Location(applicationRootUrlProvider.ApplicationRootUrl(operation.GetProject())));

            operationPg.AddIdentifierSelector<MicroflowIdentifier, IMicroflow>(operation, "M&icroflow", SelectMicroflow)
                .Get(() => operation.MicroflowId)
                .Set(v => operation.MicroflowId = v);

            operationPg.AddRadioButtonsBool("&Deprecated", "Yes", "No")
                .Get(() => operation.Deprecated)
                .Set(v => operation.Deprecated = v);

            AddParametersGridControl(operationPg);
            AddResponseControls(operationPg);

            var documentationTab = formGrp.AddTabPage("Public documentation");

            documentationTab.AddTextBox("&Summary")
                .Get(() => operation.Summary)
                .Set(v => operation.Summary = v)
                .Validate(ValidateSummary);

            documentationTab.AddMultilineTextBox("&Description", 5)
                .Get(() => operation.Documentation)
                .Set(v => operation.Documentation = v)
                .Resizable();
            documentationTab.AddGfmSyntaxNote()
                .IndentControlMargin();
        }

        private void AddResponseControls(IGroup grp)
        {
            var responseGrp = grp.AddGroupBox("Response");

            responseGrp.AddTextBox("&Type")
                .Get(() => operation.ResponseTypeDescription);

            // The export mapping selector appears only when there is no microflow, when the
            // microflow returns an object or list, or when a mapping is already set. For example,
            // a microflow returning a string with no mapping hides it. The condition is evaluated
            // once, when controls are collected.
            if (operation.Microflow == null ||
                operation.Microflow.ReturnType.IsObjectOrList ||
                operation.ExportMappingId != null)
            {
                responseGrp.AddIdentifierSelector<ExportMappingIdentifier, ExportMapping>(operation, "E&xport mapping", SelectExportMapping)
                    .Get(() => operation.ExportMappingId)
                    .Set(v => operation.ExportMappingId = currentExportMappingId = v);
            }
        }

        private SelectorResult<ExportMapping> SelectExportMapping(ExportMapping currentExportMapping)
        {
            return CommonSelectors.SelectDocument(operation, currentExportMapping);
        }

        private SelectorResult<IMicroflow> SelectMicroflow(IMicroflow currentMicroflow)
        {
            // The suggested name for a new microflow is the HTTP method's text followed by the
            // title-cased operation name.
            var defaultName = $"{operation.HttpMethod}{operation.Name.TitleCase()}";
            // If the form's properties are invalid, the current microflow is returned unchanged
            // and the selector does not open.
            if (!form.ValidateProperties())
                return SelectorResult.New(currentMicroflow);
            return CommonSelectors.SelectMicroflow(operation.GetProject(), currentMicroflow, true, defaultName, InitNewMicroflow);
        }

        /// <summary>
        /// Callback for a newly created microflow: the operation initialises it, and returning true
        /// accepts it.
        /// </summary>
        private bool InitNewMicroflow(Microflow microflow)
        {
            operation.InitMicroflow(microflow);
            return true;
        }

        private Validation ValidateSummary()
        {
            const int maxLength = 120;
            // A null summary makes the comparison false, so it passes. A 120-character summary
            // passes, and 121 characters gives the blocking error.
            if (!(operation.Summary?.Length > maxLength))
                return null;

            return Validation.BlockingError($"For maximum readability, the summary should be less than {maxLength} characters.");
        }

        /// <summary>
        /// Reports the first problem from CheckOperationPath. After that it rejects another
        /// operation in the same container with the same path and HTTP method. For example, GET and
        /// POST on the same path are allowed, but two GETs are not.
        /// </summary>
        private Validation ValidateOperationPath()
        {
            var pathProblem = operation.CheckOperationPath().FirstOrDefault();
            if (pathProblem != null)
                return Validation.BlockingError(pathProblem.Message);

            // Reference inequality excludes the operation being edited, and the paths are compared
            // with ordinal, case-sensitive string equality.
            var existingOperation = operation.Container.Operations
                .Any(p => p != operation && p.Path == operation.Path && p.HttpMethod == operation.HttpMethod);
            
            if (existingOperation)
                return Validation.BlockingError("There is already an operation '" + operation.LocationDescription + "' in this service.");
            
            return null;
        }

        /// <summary>
        /// Unknown microflow parameters are updated before FocusElement, so the grid edit sees the
        /// updated parameter list.
        /// </summary>
        public override void OnShown(IUIFrameworkForm form)
        {
            base.OnShown(form);
            parameterUpdater.UpdateUnknownMicroflowParameters(operation);
            FocusElement();
        }

        /// <summary>
        /// True only when the form was opened for the operation itself, the operation has an import
        /// mapping id, and that id no longer resolves to an import mapping.
        /// </summary>
        private bool WasImportMappingOnTheOperationDeleted => focusObject is PublishedRestServiceOperation 
                                                              && operation.ImportMappingId != null
                                                              && operation.ImportMappingId.Resolve<ImportMapping>(operation) == null;

        private void FocusElement()
        {
            // Uses the parameter passed as the focus object. Failing that, it uses the first body
            // parameter when the import mapping was deleted, and otherwise nothing is opened.
            var parameter = focusObject as RestOperationParameter ?? (WasImportMappingOnTheOperationDeleted ? operation.BodyParameters.FirstOrDefault() : null);
            if (parameter == null)
                return;

            // Opens the parameter for editing, then rebuilds the grid so it reflects any changes
            // from that edit.
            parametersGrid.Edit(parameter);
            parametersGrid.Rebuild();
        }

        /// <summary>
        /// Passed as a delegate, so the grid receives the operation's current Parameters sequence
        /// each time it calls it.
        /// </summary>
        private IEnumerable<RestOperationParameter> GetParameters() => operation.Parameters;

        /// <summary>
        /// The operation's parameters of every kind; FocusElement opens one of them through this
        /// grid once the form is shown.
        /// </summary>
        private void AddParametersGridControl(IGroup grp)
        {
            // The grid shares the operation's help page, and its Init method is what the form's
            // grid control uses to set it up.
            parametersGrid = new PublishedRestServiceOperationParametersGrid(operation)
            {
                HelpPage = HelpPageName
            };
            // Every RestOperationParameterType value is offered, so parameters of any kind can be
            // added from this grid.
            parametersGrid.ParameterTypes.AddRange(EnumUtil.GetValues<RestOperationParameterType>());
            grp.AddGroupBox("Parameters")
                .AddGrid("Parameters", GetParameters, parametersGrid.Init, 150)
                .Resizable();
        }
    }
}
