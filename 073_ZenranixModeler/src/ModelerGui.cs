/*
 * Connects the modeler's core services to its Windows Forms front end, and adds small helpers for
 * attribute types, unique names and image export. ModelerCore keeps the single process-wide
 * instance and sets up storage and plugins when it registers. ModelerGui extends it by subscribing
 * to transaction, project and document events. It also routes each document to a tabbed, modal or
 * dialog editor and keeps the property and documentation docks in step with the active tab. Both
 * types share one static instance, so only one of them may be initialised per process, and the
 * main form must be supplied through Init before any editor is opened.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Help;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.Undo;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Operations;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.Undo;
using IUpdater = Zenranix.Modeler.Operations.IUpdater;

namespace Zenranix.Modeler
{
	[Service]
	public class ModelerGui : ModelerCore, IModelerGui
	{
		/// <summary>
		/// Starts with an empty handler, so raising it never needs a null check; subscribers see
		/// every editor just after creation, before it is shown.
		/// </summary>
		public event Action<object> CreatedEditor = o => {  };
		private readonly IDevSettingsProvider devSettingsProvider;
		private readonly ITabbedEditorManager tabbedEditorManager;
		private readonly IGuiThreadExecutor guiThreadExecutor;
		private readonly IStorageUI storageUI;
		private readonly IMainWindowManager mainWindowManager;
		private readonly IDocumentManager documentManager;
		private readonly IProjectCloser projectCloser;
		private readonly IProjectExplorerManager projectExplorerManager;
		private readonly IHelpPageOpener helpPageOpener;
		private readonly IDeployAndRunUtil deployAndRunUtil;
		private readonly IVersionControlManager versionControlManager;
		private readonly IUpdaterFactory updaterFactory;
		private readonly IMergingDocumentsManager mergingDocumentsManager;
		private readonly IConflictStatusBarControlFactory conflictStatusBarControlFactory;
		/// <summary>
		/// Read once from the settings manager during construction; the Settings property always
		/// returns this same object.
		/// </summary>
		private readonly ModelerSettings settings;
		/// <summary>
		/// Stays null until Init(IMainForm) is called, and every editing and dock method
		/// dereferences it.
		/// </summary>
		private IMainForm mainForm;

		public ModelerGui(IProjectManager projectManager, IDevSettingsProvider devSettingsProvider,
			IModelerSettingsManager modelerSettingsManager, ITabbedEditorManager tabbedEditorManager,
			IGuiThreadExecutor guiThreadExecutor, IStorageUI storageUI, IMainWindowManager mainWindowManager,
			IDocumentManager documentManager, IProjectCloser projectCloser, IFileSystem fileSystem,
			IHelpPageOpener helpPageOpener, IDeployAndRunUtil deployAndRunUtil,
			IVersionControlManager versionControlManager,
			IPluginManager pluginManager, IUpdaterFactory updaterFactory,
			IEnumerable<IStorageTypeConvertersProvider> storageTypeConvertersProviders,
			IProjectExplorerManager projectExplorerManager, IMergingDocumentsManager mergingDocumentsManager,
			IConflictStatusBarControlFactory conflictStatusBarControlFactory,
			IGlobalTransactionManager globalTransactionManager)
			: base(projectManager, fileSystem, pluginManager, storageTypeConvertersProviders, globalTransactionManager)
		{
			this.devSettingsProvider = devSettingsProvider;
			this.tabbedEditorManager = tabbedEditorManager;
			this.guiThreadExecutor = guiThreadExecutor;
			this.storageUI = storageUI;
			this.mainWindowManager = mainWindowManager;
			this.documentManager = documentManager;
			this.projectCloser = projectCloser;
			this.helpPageOpener = helpPageOpener;
			this.deployAndRunUtil = deployAndRunUtil;
			this.versionControlManager = versionControlManager;
			this.updaterFactory = updaterFactory;
			this.projectExplorerManager = projectExplorerManager;
			this.mergingDocumentsManager = mergingDocumentsManager;
			this.conflictStatusBarControlFactory = conflictStatusBarControlFactory;

			// Registers this object as the static instance and sets up storage and plugins. HasGui
			// is still false at this point, so the plugin manager learns about the GUI only from
			// the type check inside Init.
			Init();

			HasGui = true;
          
			settings = modelerSettingsManager.Settings;

			globalTransactionManager.AfterCommit += AfterGlobalTransactionCommit;
			projectManager.ProjectClosed += ProjectManagerOnProjectClosed;
			projectManager.ProjectStructureChanged += ProjectManagerOnProjectStructureChanged;
			documentManager.DocumentsSaved += DocumentManagerOnDocumentsSaved;
		}

		/// <summary>
		/// Attaches the main window after construction; call it before any editing, focusing or
		/// dock update.
		/// </summary>
		internal void Init(IMainForm _mainForm)
		{
			this.mainForm = _mainForm;
		}

		/// <summary>
		/// Batches the saving of documents touched by a committed global transaction, looking at
		/// both project documents and documents being merged.
		/// </summary>
		private void AfterGlobalTransactionCommit(AfterGlobalTransactionEventArgs eventArgs)
		{
			var changedUndomanagers = eventArgs.AffectedUndoManagers;
			// A document counts as changed when its undo manager is among those the transaction
			// affected; for example, two edited models give a list of two, and both are saved in
			// one pass.
			var changedDocuments = Project.GetAllStorageObjects<IDocument>().Concat(mergingDocumentsManager.GetMergingDocuments())
				.Where(d => changedUndomanagers.Contains(d.UndoManager)).ToList();
			if (changedDocuments.Count == 0)
			{
				return;
			}
			if (changedDocuments.Count == 1 && changedDocuments[0].UndoManager.Enabled)
			{
				return; // no need to save single document if document itself will save
			}
			// A single changed document whose undo manager is disabled, or any set of two or more,
			// reaches this point and is saved through a fresh updater.
			IUpdater updater = updaterFactory.Create(Project);
			// Saving runs on the GUI thread inside a progress scope, so it may start after this
			// handler has returned.
			guiThreadExecutor.Execute(() => ProgressUtil.Do(true, false, info => updater.SaveDocuments(changedDocuments, info)));
		}

	    public ModelerSettings Settings
		{
			get { return settings; }
		}

		public static new ModelerGui Instance
		{
			// Returns null when the registered instance is a plain ModelerCore, and throws the
			// base precondition failure when nothing is registered yet.
			get { return ModelerCore.Instance as ModelerGui; }
		}

		public IMainForm MainForm
		{
			get { return mainForm; }
		}

		public IGuiThreadExecutor GuiThreadExecutor
		{
			get { return guiThreadExecutor; }
		}

		public event Action<IProject, bool> ProjectClosed;

		/// <summary>
		/// Forwards the project manager's event unchanged, including whether the whole modeler is
		/// closing.
		/// </summary>
		private void ProjectManagerOnProjectClosed(IProject closedProject, bool modelerIsClosing)
		{
			if (ProjectClosed != null)
			{
				ProjectClosed(closedProject, modelerIsClosing);
			}
		}

		private void ProjectManagerOnProjectStructureChanged()
		{
			// Tabs of removed documents are closed first, so the tab refresh and the plugins that
			// follow only see editors whose documents still exist.
			CloseTabsOfRemovedModels();
			UpdateTabs();
			PluginManager.HandleProjectStructureChanged(Project);
		}

		public override void CreateDirectory(IProject project, DirectoryInfo directory)
		{
			base.CreateDirectory(project, directory);
			// After the folder exists on disk, it is also added to version control when the
			// manager offers an add-folder operation for the project directory.
			versionControlManager.TryGetOperation<IAddFolderOperation>(project.ProjectDir).Do(op => op.Execute(directory));
		}

		public bool CloseProject(bool modelerIsClosing = false)
		{
			return projectCloser.CloseProject(modelerIsClosing);
		}

		public bool IncludeExperimentalFeatures
		{
			get { return devSettingsProvider.IsDevModeEnabled; }
		}

		public void DeployLocally(bool showSuccessDialog = true)
		{
			// Profiling data is cleared first, so the recorded timings cover this deployment only.
			Profiling.Reset();
			using (Profiling.Start("Deploy locally"))
			{
				mainWindowManager.StatusText = "Deploying...";
				deployAndRunUtil.Deploy(Project, showSuccessDialog);
				// The status text is cleared once Deploy returns.
				mainWindowManager.StatusText = "";
			}
		}

		public void CreateDeploymentArchive()
		{
			Profiling.Reset();
			using (Profiling.Start("Deploy locally"))
			{
				deployAndRunUtil.CreateDeploymentArchive(Project);
			}
		}

		public void SaveAllDocuments()
		{
			documentManager.SaveAllDocuments();
		}

		private void DocumentManagerOnDocumentsSaved()
		{
			// Titles can depend on unsaved state, so tabs are refreshed after every save.
			UpdateTabs();
		}

		public IDocument GetActiveDocument()
		{
			return documentManager.GetActiveDocument() as IDocument;
		}

		public void TabbedEditDocument(IDocument document, Func<ITabbedEditor> createEditor, FocusInfo focusInfo)
		{
			// Called from a worker thread, it reruns itself on the form's thread through Invoke
			// and then returns.
			if (mainForm.InvokeRequired)
			{
				mainForm.Invoke(new Action(() => TabbedEditDocument(document, createEditor, focusInfo)));
				return;
			}
			// An open editor for the same document is reused, and createEditor is never called in
			// that case.
			if (TryFocusExistingEditor(document, focusInfo))
			{
				return;
			}
			// Documents outside the project, the system module and the active merges are ignored
			// silently.
			if (!IsValidDocument(document))
			{
				return;
			}
			var editorControl = createEditor();
			CreatedEditor(editorControl);
			mainForm.OpenTab(editorControl);
			editorControl.FocusElement(focusInfo);
			// The lambda captures this editor, so the handler can check that the event came from
			// the active tab.
			editorControl.SelectedObjectChanged += () => EditorOnSelectedObjectChanged(editorControl);
			editorControl.TabsUpdateRequested += UpdateTabs;
		}

		/// <summary>
		/// Works like TabbedEditDocument, but picks the display by the runtime type of the created
		/// control. Modal controls run in a dialog, tabbed controls open as tabs and forms are
		/// shown modally; any other control is created and announced but not displayed.
		/// </summary>
		public void EditDocument(IDocument document, Func<Control> createEditor, FocusInfo focusInfo)
		{
			if (mainForm.InvokeRequired)
			{
				mainForm.Invoke(new Action(() => EditDocument(document, createEditor, focusInfo)));
				return;
			}
			if (TryFocusExistingEditor(document, focusInfo))
			{
				return;
			}
			if (!IsValidDocument(document))
			{
				return;
			}
			var editorControl = createEditor();
            CreatedEditor(editorControl);
			if (editorControl is ModalEditorControl)
			{
				// The project explorer marks the document as active before the blocking dialog
				// opens.
				projectExplorerManager.SetActiveDocument(document);
				ShowModalEditorControl((ModalEditorControl)editorControl, document, focusInfo);
			}
			else if (editorControl is TabbedEditorControl)
			{
				var tce = editorControl as TabbedEditorControl;
				mainForm.OpenTab(tce);
				tce.FocusElement(focusInfo);
				tce.SelectedObjectChanged += () => EditorOnSelectedObjectChanged(tce);
				tce.TabsUpdateRequested += UpdateTabs;
			}
			else if (editorControl is ModelerForm)
			{
				projectExplorerManager.SetActiveDocument(document);
				((ModelerForm)editorControl).ShowDialog();
			}
		}

		/// <summary>
		/// Returns true when the document already has a tabbed editor; that tab is activated, and
		/// its focus moves only when a focus element is given.
		/// </summary>
		private bool TryFocusExistingEditor(IDocument document, FocusInfo focusInfor)
		{
			var tabbedEditor = tabbedEditorManager.GetEditor(document);
			if (tabbedEditor != null)
			{
				mainForm.ActivateTab(tabbedEditor);
				if (focusInfor.HasFocusElement)
				{
					tabbedEditor.FocusElement(focusInfor);
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Runs the modal editor inside a global transaction labelled with the document's type and
		/// name. When the transaction reports false, for example after the dialog is closed without
		/// OK, the document's changes are discarded.
		/// </summary>
		private void ShowModalEditorControl(ModalEditorControl editorControl, IDocument document, FocusInfo focusInfor)
		{
			string label = "edit " + Description.TypeAndName(document);
			if (!GlobalTransactionManager.DoConditionally(label, () => ShowModalEditorForm(editorControl, focusInfor)))
			{
				storageUI.DiscardChanges(document);
			}
			// Undo managers of all open documents are switched on again after the dialog, whatever
			// its result, and listeners are then told the contents changed.
			foreach (IDocument d in documentManager.GetOpenDocuments())
				d.UndoManager.Enabled = true;
			document.RaiseContentsChanged(false);
		}

		private bool ShowModalEditorForm(ModalEditorControl editorControl, FocusInfo focusInfor)
		{
			// The form is disposed when the dialog returns, and only an OK result counts as
			// success.
			using (var editorForm = new ModalEditorForm(editorControl, focusInfor, storageUI, conflictStatusBarControlFactory))
				return editorForm.ShowDialog() == DialogResult.OK;
		}

		/// <summary>
		/// Model type is also reloaded sometimes, which means the models are technically removed and a new model is loaded.
		/// This already raises project structure changed. We use this moment to close tabs with removed documents.
		/// </summary>
		private void CloseTabsOfRemovedModels()
		{
			// Without a project there is nothing to check, and IsValidDocument would need a
			// project.
			if (Project == null) return;
			// The editor list is copied first, because closing editors inside the loop changes the
			// manager's collection.
			foreach (var tce in tabbedEditorManager.GetAllEditors().ToList())
			{
				if (!IsValidDocument(tce.Document))
				{
					// Undo history is cleared before the editor closes, since its document no
					// longer belongs to the project.
					tce.Document.UndoManager.Clear();
					tabbedEditorManager.UnsafeCloseEditor(tce);
				}
			}
		}

		/// <summary>
		/// Returns true when the document is a unit of the current project, a unit of the system
		/// module, or is being merged by ID; null always gives false.
		/// </summary>
		private bool IsValidDocument(IDocument document)
		{
			if (document == null)
			{
				return false;
			}
			if (Project.ContainsUnit(document))
			{
				return true;
			}
            if (Project.GetSystemModule().ContainsUnit(document))
            {
                return true;
            }
            if (mergingDocumentsManager.IsDocumentMerging(document.ID))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Fills the docks from the active tab's single selected object. With no project or no
		/// active tab, both docks are cleared with word wrap on.
		/// </summary>
		private void UpdateDocks(bool updatePropertyGrid)
		{
			var tce = mainForm.GetActiveTabbedEditorControl();
			if (Project != null && tce != null)
			{
				var selectedObject = tce.Selection.GetSingle();
				// The same flag serves as the word wrap setting for both docks.
				bool wordWrap = tce.CanEditProperties(selectedObject);
				// The property grid can be skipped by the caller or by the global DoNotUpdate
				// switch, while the documentation dock is always refreshed.
				if (updatePropertyGrid && !UIFramework.GeneralSelector.ProjectUpdateSwitch.DoNotUpdate)
				{
					mainForm.PropertiesControl.SetSelectedObject(tce.Selection, wordWrap);
				}
				IDocumentedObjectProvider dop = selectedObject as IDocumentedObjectProvider;
				// Documentation comes from the selection itself, or otherwise through a
				// documented-object provider.
				IDocumentedObject documentedObject = selectedObject as IDocumentedObject ?? dop.Apply(d => d.GetDocumentedObject());
				mainForm.DocumentationControl.SetObject(documentedObject, wordWrap);
			}
			else
			{
				mainForm.PropertiesControl.SetSelectedObject(null, true);
				mainForm.DocumentationControl.SetObject(null, true);
			}
		}

		public void SaveActiveEditor()
		{
			mainForm.GetActiveTabbedEditorControl()?.Save();
		}

		/// <summary>
		/// Used as the handler for saves, structure changes and editor requests, so the work is
		/// routed through the GUI thread executor.
		/// </summary>
		internal void UpdateTabs()
		{
			// The main window's tabs and docks follow the tab manager's active editor (its titles, the properties).
			guiThreadExecutor.Execute(() => tabbedEditorManager.RaiseActiveEditorChanged(tabbedEditorManager.ActiveEditor));
		}

		public void UpdateForActiveTab(bool updatePropertyGrid)
		{
			UpdateDocks(updatePropertyGrid);
		}
		/// <summary>
		/// Returns early when a tab is active but not in neutral mode. Otherwise the page name
		/// comes from the selection when it provides one, and an empty name is passed when it does
		/// not.
		/// </summary>
		public void OpenContextSensitiveHelpPage()
		{
			var activeEditor = mainForm.GetActiveTabbedEditorControl();
			if (activeEditor != null && !activeEditor.IsInNeutralMode)
			{
				return;
			}
			var helpPageNameProvider = activeEditor.Apply(tc => tc.Selection.GetSingle() as IHelpPageNameProvider);
			helpPageOpener.OpenHelpPage(helpPageNameProvider != null ? helpPageNameProvider.GetHelpPageName() : "");
		}

		internal void RaiseActiveEditorTabChanged(ITabbedEditor current)
		{
			tabbedEditorManager.RaiseActiveEditorChanged(current);
		}

		/// <summary>
		/// Selection changes in background tabs are ignored, so the docks show only the active
		/// tab's selection.
		/// </summary>
		private void EditorOnSelectedObjectChanged(ITabbedEditor editorControl)
		{
			if (!ReferenceEquals(MainForm.GetActiveTabbedEditorControl(), editorControl))
			{
				return;
			}
			UpdateForActiveTab(true);
		}

        public void CleanDeploymentDirectory () {
	        deployAndRunUtil.Clean(Project);
        }

	    public Dictionary<string, string> GetProjectSpecificPluginSettings()
	    {
	        // Settings are looked up by the project file path, so every project keeps its own
	        // plugin settings.
	        return Settings.GetProjectSpecificPluginSettings(Project.FilePath);
	    }
	}

	public class ModelerCore : IModelerCore
	{
		/// <summary>
		/// The single registered core, shared by ModelerGui and any headless core; once set, it is
		/// never reset.
		/// </summary>
		private static ModelerCore instance;
		private readonly IProjectManager projectManager;
		private readonly IFileSystem fileSystem;
        private readonly IGlobalTransactionManager globalTransactionManager;
	    private readonly IEnumerable<IStorageTypeConvertersProvider> storageTypeConvertersProviders;

	    public static bool IsInitialized
		{
			get { return instance != null; }
		}

		public static ModelerCore Instance
		{
			get
			{
				Validate.Precondition(IsInitialized, "Zenranix Studio Pro is not initialized yet.");
				return instance;
			}
		}

		/// <summary>
		/// Builds and registers a core without a GUI; after this call, constructing a ModelerGui
		/// fails the precondition in Init.
		/// </summary>
		public static void Create(IProjectManager projectManager, IFileSystem fileSystem, IPluginManager pluginManager,
			IEnumerable<IStorageTypeConvertersProvider> storageTypeConvertersProviders, 
            IGlobalTransactionManager globalTransactionManager)
		{
			var core = new ModelerCore(projectManager, fileSystem, pluginManager, storageTypeConvertersProviders, globalTransactionManager);
			core.Init();
		}

		protected ModelerCore(IProjectManager projectManager, IFileSystem fileSystem, IPluginManager pluginManager,
			IEnumerable<IStorageTypeConvertersProvider> storageTypeConvertersProviders, IGlobalTransactionManager globalTransactionManager)
		{
			this.projectManager = projectManager;
			this.fileSystem = fileSystem;
			PluginManager = pluginManager;
			this.storageTypeConvertersProviders = storageTypeConvertersProviders;
            this.globalTransactionManager = globalTransactionManager;
		}

		protected void Init()
		{
			// Registration comes first, so storage and plugin setup can already reach Instance; a
			// second Init from any instance throws.
			Validate.Precondition(!IsInitialized, "Zenranix Studio Pro cannot be initialized more than once.");
			instance = this;
			InitStorage();
			// Plugins are told whether this core is the GUI variant, since HasGui has not been set
			// yet.
			PluginManager.Init(this is IModelerGui);
            // The system module is read only after plugin initialisation.
            SystemModule = Zenranix.Modeler.Utility.DIContainer.ServiceLocator.ObsoleteResolve<SystemModulePlugin>().SystemModule;
        }

        public static IGlobalTransactionManager GlobalTransactionManager
        {
            // Reads the manager through the registered instance, so it throws when no core has
            // been initialised.
            get { return ModelerCore.Instance.Apply(i => i.globalTransactionManager); }
        }

        internal IPluginManager PluginManager { get; }

		public IProject Project
		{
			get { return projectManager.Project; }
			set { projectManager.Project = value; }
		}

		public bool HasGui { get; set; }
		public bool IsHeadless
		{
			get { return !HasGui; }
		}

        internal IModule SystemModule { get; private set; }

		private void InitStorage()
		{
			var storageAssemblies = PluginManager.GetStorageAssemblies();
		    // The storage database is set up from the plugin storage assemblies, the converters of
		    // every provider and the modeler's version text and build number.
		    Zenranix.Modeler.Utility.DIContainer.ServiceLocator.ObsoleteResolve<IDatabaseManager>().Init(storageAssemblies, typeof(Project), storageTypeConvertersProviders.SelectMany(p => p.Converters),
		        ModelerVersion.GetVersionText(), ModelerVersion.GetBuildVersion().ToString());
		}

        /// <summary>
        /// Throws when the project is null. The project is set first, then post-processed, and only
        /// then announced, so listeners get a finished project.
        /// </summary>
        public void SetProject(IProject project)
		{
			Validate.ArgumentNotNull(project, "project");
			Project = project;
			project.PostprocessProject();
			RaiseProjectChanged(project);
		}

		public virtual void CreateDirectory(IProject project, DirectoryInfo directory)
		{
			fileSystem.CreateDirectory(directory.FullName);
		}

		public event Action<IProject> ProjectChanged;
		public void RaiseProjectChanged(IProject openedProject)
		{
			if (ProjectChanged != null)
			{
				ProjectChanged(openedProject);
			}
		}
	}

	public static class AttrUtil
	{
		public const string ID_ATTRIBUTE_NAME = "ID";
		private const string CHANGED_DATE_ATTRIBUTE_NAME = "changedDate";
		private const string CREATED_DATE_ATTRIBUTE_NAME = "createdDate";
		public static bool IsChangedDateIdentifier(this Identifier identifier)
		{
			// Matches only attribute identifiers, and the name comparison is ordinal and
			// case-sensitive.
			return identifier is AttributeIdentifier && identifier.Name == CHANGED_DATE_ATTRIBUTE_NAME;
		}

		public static bool IsSystemDateTimeIdentifier(this Identifier identifier)
		{
			return identifier is AttributeIdentifier && (identifier.Name == CHANGED_DATE_ATTRIBUTE_NAME || identifier.Name == CREATED_DATE_ATTRIBUTE_NAME);
		}

		public static bool IsUnique(this IAttr attribute)
		{
			// Because && binds tighter than ||, an auto-number attribute is always unique. Any
			// other attribute is unique only when a unique rule exists for its identifier.
			return attribute.Container.ValidationRules != null && attribute.Container.ValidationRules.Any(r => r.RuleInfo is UniqueRuleInfo && r.AttributeId == attribute.Identifier) || attribute.Type is AutoNumberAttributeType;
		}

		public static int GetLength(this IAttr attribute)
		{
			var stringType = attribute.Type as StringAttributeType;
			// Returns 0 for every non-string type.
			return stringType != null ? stringType.Length : 0;
		}

		public static string GetEnumerationName(this IAttr attribute)
		{
			var enumType = attribute.Type as EnumerationAttributeType;
			return enumType != null ? enumType.EnumerationId.Name : string.Empty;
		}

		public static string GetTypeAsString(this IAttr attribute)
		{
			// Gives the kind's enum name, for example "Decimal", which ToAttributeType(string)
			// accepts back.
			return attribute.Type.GetAttributeTypeKind().ToString();
		}

		public static IAttributeType ToAttributeType(this string typeString, EnumerationIdentifier enumerationId = null)
		{
			// "Float" and "Currency" both map to Decimal. Any other text must match a kind name
			// exactly, because Enum.Parse is case-sensitive here and throws on unknown names.
			var kind = typeString == "Float" || typeString == "Currency" ? AttributeTypeKind.Decimal
                : (AttributeTypeKind)Enum.Parse(typeof(AttributeTypeKind), typeString);
			return ToAttributeType(kind, enumerationId);
		}

		public static IAttributeType ToAttributeType(this AttributeTypeKind attributeTypeKind, EnumerationIdentifier enumerationId = null)
		{
			switch (attributeTypeKind)
			{
				// Every type is created with a null container, unattached to any attribute.
				case AttributeTypeKind.AutoNumber:
					return new AutoNumberAttributeType(null);
				case AttributeTypeKind.Binary:
					return new BinaryAttributeType(null);
				case AttributeTypeKind.Boolean:
					return new BooleanAttributeType(null);
				case AttributeTypeKind.Decimal:
					return new DecimalAttributeType(null);
				case AttributeTypeKind.DateTime:
					return new DateTimeAttributeType(null);
				case AttributeTypeKind.Enum:
					// The enumeration identifier is used only for this kind and may stay null.
					return new EnumerationAttributeType(null, enumerationId);
				case AttributeTypeKind.HashString:
					return new HashedStringAttributeType(null);
				case AttributeTypeKind.Integer:
					return new IntegerAttributeType(null);
				case AttributeTypeKind.Long:
					return new LongAttributeType(null);
				case AttributeTypeKind.String:
					return new StringAttributeType(null);
				default:
					throw new InvalidOperationException($"Unknown attribute type '{attributeTypeKind}'.");
			}
		}

		/// <summary>
		/// Checks run in a fixed order and the first match wins, so a type matching several checks
		/// gets the earliest kind. Unknown types throw and report their runtime type.
		/// </summary>
		private static AttributeTypeKind GetAttributeTypeKind(this IAttributeType attributeType)
		{
			if (attributeType is AutoNumberAttributeType)
			{
				return AttributeTypeKind.AutoNumber;
			}
			if (attributeType is BinaryAttributeType)
			{
				return AttributeTypeKind.Binary;
			}
			if (attributeType is BooleanAttributeType)
			{
				return AttributeTypeKind.Boolean;
			}
			if (attributeType is DecimalAttributeType)
			{
				return AttributeTypeKind.Decimal;
			}
			if (attributeType is DateTimeAttributeType)
			{
				return AttributeTypeKind.DateTime;
			}
			if (attributeType is EnumerationAttributeType)
			{
				return AttributeTypeKind.Enum;
			}
			if (attributeType is HashedStringAttributeType)
			{
				return AttributeTypeKind.HashString;
			}
			if (attributeType is IntegerAttributeType)
			{
				return AttributeTypeKind.Integer;
			}
			if (attributeType is LongAttributeType)
			{
				return AttributeTypeKind.Long;
			}
			if (attributeType is StringAttributeType)
			{
				return AttributeTypeKind.String;
			}
			throw new InvalidOperationException(string.Format("Unknown attribute type '{0}'.", attributeType.GetType()));
		}
	}

	public static class NameProviderUtil
	{
		/// <summary>
		/// Adds a numeric suffix until the cleaned prefix no longer matches an existing name,
		/// ignoring case. For example, prefix "Order" with existing "order" and "Order_2" tries
		/// "Order", then "Order_2", and returns "Order_3".
		/// </summary>
		public static string UniqueName(string prefix, List<string> existing)
		{
			string baseName = NameUtil.ReplaceInvalidChars(prefix);
			string name = baseName;
			int num = 1;
			while (existing.Any(v => StringUtil.EqualsIgnoreCase(v, name)))
			{
				// Numbering starts at 2, so the first duplicate becomes name_2 and the bare name
				// stands for the first.
				num++;
				name = string.Format("{0}_{1}", baseName, num);
			}
			return name;
		}
	}

    internal static class ImportExport
    {
        internal static void ExportAsImage(ITabbedEditor editor)
        {
            // Editors that cannot produce an image are ignored without any message.
            if (editor is ICreateImage)
            {
                IDocument doc = editor.Document;
                // Named documents suggest their own name, and other documents suggest their
                // module's name.
                string name = (doc is NamedDocument) ? ((NamedDocument)doc).Name : doc.GetModule().Name;
                string filename = Utility.Dialogs.SaveFile("Export to image", "Image file (*.png)|*.png", name);
                // A null file name from the save dialog ends the export without creating the
                // image.
                if (filename != null)
                {
                    Image image = ((ICreateImage)editor).CreateImage();
                    image.Save(filename);
                }
            }
        }
    }
}
