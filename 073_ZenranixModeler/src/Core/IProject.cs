/*
 * Declares the project model and the manager that holds it. IProject gives a project's name,
 * directories, modules, documents, settings and security. It also resolves identifiers, collects
 * usages, converts and checks itself, and raises change events. IProjectManager holds the current
 * project, which may be null, and republishes lifecycle and change notifications as its own events
 * with event-args types. The Obsolete project events send subscribers to those manager events.
 * IProjectInternal adds internal access to security and structure changes, and IProjectLogHelper
 * starts and stops logging against a manager.
 */
#nullable disable
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Core
{
	public interface IProject : IStorageUnit, IStorageObject, IHasContext
	{
		event Action<IModule> ModuleAdded;
		/// <summary>
		/// The current sprint of the app on the Developer Portal; SprintChanged fires when it is set.
		/// </summary>
		event Action<Zenranix.Modeler.SprintrConnector.Sprint> SprintChanged;
		Zenranix.Modeler.SprintrConnector.Sprint Sprint { get; set; }
		/// <summary>
		/// The parameters are the document, a bool and an optional source. They match
		/// RaiseDocumentAdded below, which takes them as addedByUser and source.
		/// </summary>
		event Action<IDocumentBase, bool, Zenranix.Modeler.Utility.Option<DocumentCreatedAnalyticsEvent.Source>> DocumentAdded;
		[Obsolete("Do not subscribe to this event directly. Subscribe to ProjectManager.ProjectDocumentContentsChanged instead.")]
		event Action<IEnumerable<IDocumentBase>, bool, ChangeSource> DocumentContentsChanged;
		string Name { get; }
		string SafeName { get; }
		IModule GetSystemModule();
		bool IsSystemProject { get; }
		/// <summary>
		/// The directory and file paths are read-only, apart from FilePath, which can also be set.
		/// </summary>
		string ProjectDir { get; }
		string FilePath { get; set; }
		string PackagesDir { get; }
		string DeploymentDir { get; }
		string DataDir { get; }
		string DatabaseDir { get; }
		string HsqldbDir { get; }
		string FilesDir { get; }
		string MdpFilePath { get; }
		string DeploymentID { get; set; }
		string ModelVersion { get; set; }
		string ModelDescription { get; set; }
		string SprintrProjectName { get; set; }
		/// <summary>
		/// This is a mutable IList, unlike the read-only lists the module getters return.
		/// </summary>
		IList<ProjectDocument> ProjectDocuments { get; }
		IProjectSettings Settings { get; }
		IProjectSecurity Security { get; }
		SystemTextCollection SystemTextCollection { get; }
		/// <summary>
		/// With no arguments, both filters default to their widest values, All and Both.
		/// </summary>
		IReadOnlyList<IModule> GetModules(ModuleTypeFilter moduleTypeFilter = ModuleTypeFilter.All, AppStoreModuleFilter appStoreModuleFilter = AppStoreModuleFilter.Both);
		/// <summary>
		/// The older form by category, for its callers: system, user, then App Store and protected modules.
		/// </summary>
		IList<IModule> GetModules(ModuleCategory moduleCategory);
		/// <summary>
		/// Unlike GetModules, the module type filter has no default here and must always be passed.
		/// </summary>
		IReadOnlyList<IModule> GetOrderedModules(ModuleTypeFilter moduleTypeFilter, AppStoreModuleFilter appStoreModuleFilter = AppStoreModuleFilter.Both);
		/// <summary>
		/// Failed modules are left out unless includeFailedModules is passed as true.
		/// </summary>
		IEnumerable<IProtectedModule> GetProtectedModules(bool includeFailedModules = false);
		void DeleteProtectedModule(IProtectedModule protectedModule);
		/// <summary>
		/// Returns a Result rather than a bool, so a caller can handle a rejected name through that
		/// result.
		/// </summary>
		Zenranix.Modeler.Utility.Result ValidateModuleName(string newName);
		/// <summary>
		/// The proposed name, or a numbered form of it, that no module has yet.
		/// </summary>
		string GetUniqueModuleName(string proposedName);
		void AddModule(IModule module);
		void UnsafeAddModule(IModule module);
		void UnsafeDeleteModule(IModule module);
		/// <summary>
		/// The progress info is optional and defaults to null.
		/// </summary>
		void RaiseStructureChanged(IProgressInfo info = null);
		void RaiseDocumentAdded(IDocumentBase document, bool addedByUser, Zenranix.Modeler.Utility.Option<DocumentCreatedAnalyticsEvent.Source> source);
		void RaiseModuleAdded(IModule module);
		/// <summary>
		/// Only the documents are required. onlyVisualChanges defaults to false and source to null.
		/// </summary>
		void RaiseDocumentContentsChanged(IEnumerable<IDocumentBase> documents, bool onlyVisualChanges = false, ChangeSource source = null);
		[Zenranix.Modeler.Utility.Pure]
		T Resolve<T>(IIdentifier<T> identifier) where T : class, IIdentifiable;
		[Zenranix.Modeler.Utility.Pure]
		IUsages CollectUsages();
		/// <summary>
		/// Usages that elements infer (for example a delete or commit of an entity), apart from
		/// their explicit references; those without an identifier are left out.
		/// </summary>
		IEnumerable<Usage> CollectInferredUsages();
		/// <summary>
		/// ConversionNeeded takes no path, while ConvertProject takes the project file path and a
		/// ConversionMode and returns a bool.
		/// </summary>
		bool ConversionNeeded();
		bool ConvertProject(string projectFilePath, ConversionMode mode);
		/// <summary>
		/// Findings are added to the IProblems instance the caller passes in; the method returns
		/// nothing.
		/// </summary>
		void Check(IProblems problems);
		void AddProtectedModule(IProtectedModule protectedModule);
	}

	/// <summary>
	/// This interface is internal, so its members are hidden from public callers of IProject.
	/// </summary>
	internal interface IProjectInternal : IProject, IStorageUnit, IStorageObject, IHasContext
	{
		IProjectSecurityInternal SecurityInternal { get; }
		[Obsolete("Do not subscribe to this event directly. Subscribe to ProjectManager.ProjectStructureChanged instead.")]
		event Action StructureChanged;
		/// <summary>
		/// The setter takes the concrete Module class, while GetSystemModule on IProject returns
		/// IModule.
		/// </summary>
		void SetSystemModule(Zenranix.Modeler.Projects.Module systemModule);
	}

	public interface IProjectLogHelper
	{
		void LogOnProjectOpened(string projectFilePath);
		/// <summary>
		/// StartLogging and StopLogging both take the manager whose events are involved.
		/// </summary>
		void StartLogging(IProjectManager projectManager);
		void StopLogging(IProjectManager projectManager);
	}

	public interface IProjectManager
	{
		[Zenranix.Common.CanBeNull]
		IProject Project { get; set; }
		event EventHandler<ProjectCreatedEventArgs> ProjectCreated;
		event Action BeforeProjectOpened;
		event Action<IProject, bool> ProjectOpened;
		event Action<IProject, bool> ProjectClosing;
		event Action<IProject, bool> ProjectClosed;
		event Action ProjectStructureChanged;
		event Action AfterProjectStructureChanged;
		event Action<DocumentContentsChangedEventArgs> ProjectDocumentContentsChanged;
		event Action<DocumentAddedEventArgs> ProjectDocumentAdded;
		event Action<ModuleAddedEventArgs> ProjectModuleAdded;
		event Action<IdentifiableRenamedEventArgs> ProjectIdentifiableRenamed;
		event EventHandler<ProjectFileChangedEventArgs> ProjectFileChanged;
		/// <summary>
		/// The Sprintr project ID is an Option&lt;string&gt;, so it can be absent.
		/// </summary>
		void RaiseProjectCreated(IProject project, Zenranix.Modeler.Utility.Option<string> sprintrProjectID);
		void RaiseBeforeProjectOpened();
		void RaiseProjectOpened(bool isNewProject);
		void RaiseProjectClosing(IProject closedProject, bool applicationIsClosing);
		void RaiseProjectClosed(IProject closedProject, bool applicationIsClosing);
		/// <summary>
		/// Three overloads exist: one takes only optional progress info, one takes a typed set of
		/// changed storage units, and one takes a single changed unit.
		/// </summary>
		void RaiseProjectFileChanged([Zenranix.Common.CanBeNull] IProgressInfo info);
		void RaiseProjectFileChanged<T>(IEnumerable<T> changedUnits, [Zenranix.Common.CanBeNull] IProgressInfo info = null) where T : IStorageUnit;
		void RaiseProjectFileChanged(IStorageUnit changedUnit);
		void RaiseProjectIdentifiableRenamed(IEnumerable<IdentifierRename> renamedIdentifiers, IEnumerable<IDocumentBase> affectedDocuments);
		void Postprocess();
		void RaiseProjectStructureChangedSync();
	}

	/// <summary>
	/// Each value is fixed from 0 to 2 and carries a Description attribute with display text.
	/// </summary>
	public enum ModuleExportType
	{
		[System.ComponentModel.Description("App module")]
		Source = 0,
		[System.ComponentModel.Description("Add-on module")]
		AddOn = 1,
		[System.ComponentModel.Description("Solution module")]
		Solution = 2
	}
}
