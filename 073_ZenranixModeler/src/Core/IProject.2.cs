/*
 * Describes a loaded project as a storage unit: its names, directories on disk, metadata, modules
 * and settings. Events let listeners follow sprint, structure, module and document changes, and
 * the Raise methods let callers fire the structure and document events.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core
{
	/// <summary>
	/// Expose the Project interface so it can be used by SDK, UI and other internal code
	/// </summary>
	public interface IProject : IStorageUnit, IStorageObject, IHasContext
	{
		event Action<Sprint> SprintChanged;
		event Action StructureChanged;
		event Action<IModule> ModuleAdded;
		/// <summary>
		/// The bool argument has the same type as the addedByUser parameter of RaiseDocumentAdded.
		/// </summary>
		event Action<IDocument, bool> DocumentAdded;
		/// <summary>
		/// The bool argument has the same type as onlyVisualChanges on
		/// RaiseDocumentContentsChanged, which defaults to false.
		/// </summary>
		event Action<IDocument, bool> DocumentContentsChanged;

		string Name { get; }
		string SafeName { get; }
		IModule MySystemModule { get; }
		bool IsSystemProject { get; }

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
		string MergeMarkerFilePath { get; }
		string SprintrProjectName { get; set; }
		Sprint Sprint { get; set; }

		IList<ProjectDocument> ProjectDocuments { get; }
		IProjectSettings Settings { get; }
		IProjectSecurity Security { get; }
		SystemTextCollection SystemTextCollection { get; }
		IDictionary<string, object> ProjectPluginState { get; }

		/// <summary>
		/// Modules are listed per ModuleCategory rather than as one flat list.
		/// </summary>
		IList<IModule> GetModules(ModuleCategory moduleCategory);
		string GetUniqueModuleName(string proposedName);
		Result ValidateModuleName(string newName);

		void AddModule(IModule module);
		void UnsafeAddModule(IModule module);
		void UnsafeDeleteModule(IModule module);
		void DeleteProtectedModule(IModule module);

		void RaiseStructureChanged();
		void RaiseDocumentAdded(IDocument document, bool addedByUser);
		void RaiseDocumentContentsChanged(IDocument document, bool onlyVisualChanges = false);

		/// <summary>
		/// Marked pure, so resolving must not change the project; the identifier's type argument
		/// fixes the returned type.
		/// </summary>
		[Pure]
		T Resolve<T>(IIdentifier<T> identifier) where T : class, IIdentifiable;

		[Pure]
		IUsages CollectUsages();

		IEnumerable<Usage> CollectInferredUsages();

		/// <summary>
		/// ConvertProject takes the project file path and a ConversionMode and returns a success
		/// flag.
		/// </summary>
		bool ConversionNeeded();
		bool ConvertProject(string projectFilePath, ConversionMode mode);

		/// <summary>
		/// Findings go into the passed IProblems collection; nothing is returned.
		/// </summary>
		void Check(IProblems problems);
	}
}
