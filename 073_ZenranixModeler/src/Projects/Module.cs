/*
 * Represents a project-level module that owns its domain model, settings and security objects and
 * carries its type, sort index, App Store metadata, theme flag and protected-module role. The
 * services it needs for renaming, saving, file updates and unique names are resolved lazily
 * through the service locator and shared by every instance. Rename hands the work to the renamer
 * service with callbacks that change the name, save the unit and update the file system. Check
 * adds name, duplicate-document, theme and Java-prefix problems. The name helpers limit name
 * scopes to documents whose type has the same namespace.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Projects
{
	[ModelClass(
		"Projects", 
		"ModuleImpl",
		SdkName = "Projects$Module", 
		OldQualifiedNames = new [] { "Projects$Module" })]
	public sealed class Module : FolderBase, Core.IModule, IFromAppStore
	{
		// Each Lazy resolves its service on the first Value read and then reuses it for all
		// modules.
		private static readonly Lazy<IUsagesProvider> usagesProvider = new Lazy<IUsagesProvider>(ServiceLocator.ObsoleteResolve<IUsagesProvider>);
		private static readonly Lazy<IStorageUI> storageUI = new Lazy<IStorageUI>(ServiceLocator.ObsoleteResolve<IStorageUI>);
		private static readonly Lazy<IFileSystemUpdater> fileSystemUpdater = new Lazy<IFileSystemUpdater>(ServiceLocator.ObsoleteResolve<IFileSystemUpdater>);
		private static readonly Lazy<IRenamer> renamer = new Lazy<IRenamer>(ServiceLocator.ObsoleteResolve<IRenamer>);

		public const string ErrorModuleTitleStart = "Could not load";
		public static NameConfig NameConfig { get; } = NameConfig.StrictMaxLength255;

		// Check compares the lower-cased module name with these, so a module named "Org" or "JAVA"
		// gets a warning.
		private static readonly HashSet<string> commonPackagePrefixes = new[] { "com", "org", "net", "edu", "java", "javax" }.ToSet();

		public const double DEFAULT_SORT_INDEX = 0.0d;
		public const string DEFAULT_NAME = "";
		public const bool DEFAULT_FROM_APP_STORE = false;
		public const string DEFAULT_APP_STORE_GUID = "";
		public const string DEFAULT_APP_STORE_VERSION_GUID = "";
		public const string DEFAULT_APP_STORE_VERSION = "";
		public const string DEFAULT_APP_STORE_PACKAGE_ID_STRING = "";
		public const bool DEFAULT_IS_THEME_MODULE = false;
		private double sortIndex;
		private string name;
		private DomainModel domainModel;
		private ModuleSettings moduleSettings;
		private ModuleSecurity moduleSecurity;
		private bool fromAppStore;
		private string appStoreGuid;
		private string appStoreVersionGuid;
		private string appStoreVersion;
		private string appStorePackageIdString;
		private bool isThemeModule;
		private Option<IProtectedModule> protectedModule = Option.None;

		// The parameterless constructor passes a null container, so Container and GetProject
		// return null until a container is set.
		[UsedImplicitly]
		private Module() : this(null, DEFAULT_NAME) { }

		// The domain model, settings and security are created with this module as their container,
		// so each starts attached to it.
		public Module(IProject container, string name) : base(container)
		{
			sortIndex = DEFAULT_SORT_INDEX;
			this.name = name;
			domainModel = new DomainModel(this);
			moduleSettings = new ModuleSettings(this);
			moduleSecurity = new ModuleSecurity(this);
			fromAppStore = DEFAULT_FROM_APP_STORE;
			appStoreGuid = DEFAULT_APP_STORE_GUID;
			appStoreVersionGuid = DEFAULT_APP_STORE_VERSION_GUID;
			appStoreVersion = DEFAULT_APP_STORE_VERSION;
			appStorePackageIdString = DEFAULT_APP_STORE_PACKAGE_ID_STRING;
			isThemeModule = DEFAULT_IS_THEME_MODULE;
		}

		[UsedImplicitly]
		private Module(IProject container) : this(container, DEFAULT_NAME) { }

		[ModelProperty(
			"NewSortIndex",
			RetentionType.YesUndoable, 
			SdkName = "sortIndex", 
			IsPublic = true)]
		public double SortIndex
		{
			get => sortIndex;
			set => sortIndex = value;
		}

		[ModelProperty(
			"Name",
			RetentionType.Yes, 
			SdkName = "name", 
			IsPublic = true)]
		public override string Name
		{
			get => name;
			set => name = value;
		}

		public ModuleType Type { get; set; }

		// Only Source modules are editable; Protected and System modules are not.
		public bool IsEditable => Type == ModuleType.Source;

		public bool IsSystemModule => Type == ModuleType.System;

		[ModelProperty(
			"DomainModel",
			RetentionType.Yes, 
			SdkName = "domainModel", 
			IsPublic = true)]
		public DomainModel DomainModel
		{
			get => domainModel;
			set
			{
				// Null is rejected, and a new domain model is reparented by setting its Container
				// to this module.
				if (value == null) throw new ArgumentNullException(nameof(value));

				domainModel = value;
				value.Container = this;
			}
		}

		[ModelProperty(
			"ModuleSettings",
			RetentionType.YesUndoable, 
			SdkName = "moduleSettings", 
			IsPublic = true)]
		public ModuleSettings ModuleSettings
		{
			get => moduleSettings;
			set
			{
				if (value == null) throw new ArgumentNullException(nameof(value));

				moduleSettings = value;
				value.Container = this;
			}
		}

		[ModelProperty(
			"ModuleSecurity",
			RetentionType.YesUndoable, 
			SdkName = "moduleSecurity", 
			IsPublic = true)]
		public ModuleSecurity ModuleSecurity
		{
			get => moduleSecurity;
			// Private setter, so outside code cannot replace the security object; it still rejects
			// null and reparents the value.
			private set
			{
				if (value == null) throw new ArgumentNullException(nameof(value));

				moduleSecurity = value;
				value.Container = this;
			}
		}

		// Marked DontStoreInMpr; the list is rebuilt by GetAllDocuments on every read.
		[ModelProperty(
			"AllDocuments",
			RetentionType.DontStoreInMpr, 
			SdkName = "allDocuments", 
			IsPublic = true)]
		private IList<NamedDocument> AllDocuments => GetAllDocuments();

		public Option<IProtectedModule> ProtectedModule
		{
			get => protectedModule;
			set
			{
				// Both role flags are derived here before the value is stored, and both become
				// false when the value is None. The implementation flag also needs the
				// implementation lookup to have succeeded.
				IsApiModule = value.HasValue && value.Value.ApiModule == this;

				IsImplementationModule = value.HasValue && value.Value.ImplementationModule.Successful && value.Value.ImplementationModule.Value == this;

				protectedModule = value;
			}
		}

		public bool IsApiModule { get; private set; }

		public bool IsImplementationModule { get; private set; }

		// A module counts as protected either through its Type or through its export level. It is
		// an Add-On only when its protected module type is also AddOn. Since IsSolutionModule
		// needs Solution instead, the two flags are never true together.
		public bool IsAddOnModule
		{
			get
			{
				return (
						   Type == ModuleType.Protected
						   || ModuleSettings.ExportLevel == ModuleExportLevel.Protected
					   )
					   && ModuleSettings.ProtectedModuleType == ProtectedModuleType.AddOn;
			}
		}

		public bool IsSolutionModule
		{
			get
			{
				return (
						   Type == ModuleType.Protected
						   || ModuleSettings.ExportLevel == ModuleExportLevel.Protected
					   )
					   && ModuleSettings.ProtectedModuleType == ProtectedModuleType.Solution;
			}
		}

		IDomainModel Core.IModule.DomainModel => DomainModel;

		private IList<NamedDocument> GetAllDocuments() => GetDocuments(true, false).Cast<NamedDocument>().ToList();

		// The two Old properties use StoreInComments retention and are not read anywhere else in
		// this class.
		[ModelProperty(
			"ExportLevel",
			RetentionType.StoreInComments)]
		public ModuleExportLevel OldExportLevel { get; set; }

		[ModelProperty(
			"AppStorePackageId",
			RetentionType.StoreInComments)]
		public int OldAppStorePackageId { get; set; }

		[ModelProperty(
			"FromAppStore",
			RetentionType.YesUndoable, 
			SdkName = "fromAppStore", 
			IsPublic = true)]
		public bool FromAppStore 
		{ 
			get => fromAppStore;
			set => fromAppStore = value;
		}

		[ModelProperty(
			"AppStoreGuid",
			RetentionType.YesUndoable, 
			SdkName = "appStoreGuid", 
			IsPublic = true)]
		public string AppStoreGuid 
		{ 
			get => appStoreGuid;
			set => appStoreGuid = value;
		}
			 
		[ModelProperty(
			"AppStoreVersionGuid",
			RetentionType.YesUndoable, 
			SdkName = "appStoreVersionGuid", 
			IsPublic = true)]
		public string AppStoreVersionGuid 
		{ 
			get => appStoreVersionGuid;
			set => appStoreVersionGuid = value;
		}

		[ModelProperty(
			"AppStoreVersion",
			RetentionType.YesUndoable, 
			SdkName = "appStoreVersion", 
			IsPublic = true)]
		public string AppStoreVersion 
		{ 
			get => appStoreVersion;
			set => appStoreVersion = value;
		}

		[ModelProperty(
			"AppStorePackageIdString",
			RetentionType.YesUndoable, 
			SdkName = "appStorePackageIdString", 
			IsPublic = true)]
		public string AppStorePackageId 
		{ 
			get => appStorePackageIdString;
			set => appStorePackageIdString = value;
		}

		[ModelProperty(
			"IsThemeModule",
			RetentionType.YesUndoable, 
			SdkName = "isThemeModule", 
			IsPublic = true)]
		public bool IsThemeModule 
		{ 
			get => isThemeModule;
			set => isThemeModule = value;
		}

		// A new identifier is built from the current Name on each read, so it follows renames.
		public ModuleIdentifier Identifier => new ModuleIdentifier(Name);
		Identifier IIdentifiable.Identifier => Identifier;
		public IProject Container
		{
			// StorageContainer is cast to IProject, so a container of another type throws
			// InvalidCastException.
			get => (IProject) StorageContainer;
			set => StorageContainer = value;
		}

		public Image CustomIcon { get; set; }

		public Eto.Drawing.Image CustomEtoIcon { get; set; }

		public override string ToString() => Name;

		public bool Rename(ActionMode mode, string newName, bool confirm = true)
		{
			// Select is deferred, so the renamer sees the module names as they are when it
			// enumerates them, this module's own name included.
			var existingModuleNames = Container.GetModules().Select(m => m.Name);
			// The renamer gets the current name and the proposed one. DoRename is the callback
			// that applies the change, and the last callback moves the module's files on disk from
			// the old name to the new one.
			return renamer.Value.Rename(GetProject(), mode, this, NameConfig, name, newName, existingModuleNames, () => DoRename(newName), null, () => fileSystemUpdater.Value.UpdateForMove(this, mode, null, name, null, newName), confirm);
		}

		// Sets the field and saves this module's unit through the storage UI.
		private void DoRename(string newName)
		{
			name = newName;

			storageUI.Value.SaveUnit(GetProject(), this);
		}

		// Only sets the field, with no name validation, no existing-name check, no save and no
		// file-system update.
		public void UnsafeRename(string newName)
		{
			name = newName;
		}

		// The base checks run first; the module-level checks follow.
		public override void Check(IProblems problems)
		{
			base.Check(problems);

			ProblemsUtil.CheckName(problems, NameConfig, new ProjectLocation(this), Name);
			CheckForDuplicateNames(problems);
			CheckForUnsupportedThemeModule(problems);

			// The test ignores case because the name is lower-cased, e.g. "Java" is reported as
			// "java".
			if (commonPackagePrefixes.Contains(name.ToLowerInvariant()))
			{
				problems.AddWarning(ProblemDescriptions.CW0098__NAME_COMMON_JAVA_PACKAGE_PREFIX(name.ToLowerInvariant())).AtModule(this);
			}
		}

		// Documents are grouped by their type's namespace, and names are compared ignoring case
		// within each group. E.g. "Orders" and "orders" in the same namespace give one error at
		// both locations, while equal names in different namespaces are allowed.
		private void CheckForDuplicateNames(IProblems problems)
		{
			foreach (var namespaceGroup in GetDocuments(true, false).ToMultiDictionary(d => d.DocumentType.Namespace))
			{
				foreach (var group in namespaceGroup.Value.DuplicatesAsDictionary(d => d.Name, StringComparer.InvariantCultureIgnoreCase))
				{
					var locations = group.Value.Select(d => new ProjectLocation(d));
					problems.AddError(ProblemDescriptions.CE0122__DUPLICATE_DOCUMENT_NAME(Name, group.Key)).AtLocations(locations);
				}
			}
		}

		private void CheckForUnsupportedThemeModule(IProblems problems)
		{
			// The error applies only to theme modules that are protected, either by export level
			// or by Type.
			if (ModuleSettings.ExportLevel == ModuleExportLevel.Protected || Type == ModuleType.Protected)
			{
				if (IsThemeModule)
				{
					// Any protected module type other than AddOn is reported as "Solution".
					var unsupportedModuleType = ModuleSettings.ProtectedModuleType == ProtectedModuleType.AddOn ? "Add-On" : "Solution";

					problems.AddError(ProblemDescriptions.CE9443__THEME_MODULES_CANNOT_BE_ADD_ONS_OR_SOLUTION_MODULES(unsupportedModuleType))
							.AtModule(this);
				}
			}
		}

		public override Core.IModule GetModule() => this;
		public override IProject GetProject() => Container;

		// Returns the names of this module's documents whose type is in the same namespace as the
		// given type.
		public IEnumerable<string> GetNamesInScope(INamedDocumentType documentType) => GetNamesInScope(d => d.DocumentType.Namespace == documentType.Namespace);

		// The usages provider picks a name unique among those scope names, and it is given a
		// factory that builds an identifier for a candidate name.
		public string GetUniqueDocumentName(INamedDocumentType documentType, string proposedName) =>
			usagesProvider.Value.GetUniqueName(GetProject(), proposedName, GetNamesInScope(documentType), n => documentType.CreateIdentifier(this, n));

		// Unlike the document helpers, the name scope here is the folder names of the given
		// container, not the module's documents.
		public string GetUniqueFolderName(IFolder container, string proposedName) => usagesProvider.Value.GetUniqueName(GetProject(), proposedName, container.GetFolderNames());

		public Result ValidateNewDocumentName(string newDocumentName, INamedDocumentType documentType) => NameUtil.ValidateNewName(newDocumentName, NameConfig, GetNamesInScope(documentType));

		// The document itself is left out of the scope so that its own name does not count as a
		// clash.
		public Result ValidateExistingDocumentName(INamedDocument document) => NameUtil.ValidateNewName(document.Name, NameConfig, GetOtherNamesInScope(document));

		private IEnumerable<string> GetNamesInScope(Func<INamedDocument, bool> predicate) => FolderUtil.GetDocuments(this, predicate).Select(d => d.Name);

		private IEnumerable<string> GetOtherNamesInScope(INamedDocument document) => GetNamesInScope(doc => doc.DocumentType.Namespace == document.DocumentType.Namespace && doc != document);
	}
}
