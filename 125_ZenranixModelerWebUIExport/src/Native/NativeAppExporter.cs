/*
 * Exports a project's native app into its deployment folders: exported layouts and pages become
 * JavaScript modules, along with the nanoflows they reach, an index page, a native dependencies
 * JSON file and a React Native config file. Inside a global transaction, the changed-documents
 * processor calls WriteForm for each native-exported layout or page. The resolves tracked during
 * each write become that document's dependencies, and the nanoflows among them seed
 * WriteNanoflows. A navigation visitor then collects the data for the index page and the
 * dependencies file. Short ids in shortIds and nextShortId are kept across incremental exports and
 * cleared on a full export.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment.Local.Optimizations;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Profiling;
using Zenranix.Modeler.WebUI.Deployment.Native;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Native.Export;
using Zenranix.Modeler.WebUI.Native.Navigation;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.WebUI.Visitors;
using Newtonsoft.Json;
using Zenranix.Common.Util;
using Zenranix.Modeler.Texts;

namespace Zenranix.Modeler.WebUI.Export.Native
{
	[Service]
	public class NativeAppExporter : INativeAppExporter
	{
		private ISnapshotManager snapshotManager;
		private IFileSystem fileSystem;
		private INativeNanoflowWriter nanoflowWriter;
		private IOptionProvider optionProvider;
		private IGlobalTransactionManager globalTransactionManager;
		/// <summary>
		/// Maps a document ID to the number that forms its writer name, such as "l3" or "p3".
		/// Numbers come from Interlocked.Increment because the dictionary may be filled from
		/// several threads.
		/// </summary>
		private readonly ConcurrentDictionary<Guid, int> shortIds;
		/// <summary>
		/// Kept as a field so results from earlier runs survive between exports; its
		/// AllDependencies is read after processing to find the nanoflows to write.
		/// </summary>
		protected ChangedDocumentsProcessor<bool> processor;
		/// <summary>
		/// Starts at -1 so the first Interlocked.Increment yields 0, which makes the first written
		/// document "l0" or "p0".
		/// </summary>
		private int nextShortId;

		public NativeAppExporter(ISnapshotManager snapshotManager, IFileSystem fileSystem, INativeNanoflowWriter nanoflowWriter, IOptionProvider optionProvider, IGlobalTransactionManager globalTransactionManager)
		{
			this.snapshotManager = snapshotManager;
			this.fileSystem = fileSystem;
			this.nanoflowWriter = nanoflowWriter;
			this.optionProvider = optionProvider;
			this.globalTransactionManager = globalTransactionManager;
			this.shortIds = new ConcurrentDictionary<Guid, int>();
			this.processor = new ChangedDocumentsProcessor<bool>(true);
			this.nextShortId = -1;
		}

		/// <summary>
		/// With updateRunningProject false, this is a full export: ids are reset and
		/// ProjectChanges.Unknown is passed. Otherwise only the snapshot manager's changed and
		/// deleted document IDs are passed.
		/// </summary>
		public void Export(IProject project, bool updateRunningProject)
		{
			var targetDirectory = NativeUILocations.GetLayoutsDirectory(project);
			var pagesDirectory = NativeUILocations.GetPagesDirectory(project);
			fileSystem.CreateDirectory(NativeUILocations.GetDeploymentDirectory(project));
			if (!updateRunningProject)
			{
				// On an incremental update the ids are kept, so a document written again gets the
				// same number as before.
				nextShortId = -1;
				shortIds.Clear();
			}
			this.globalTransactionManager.JustDo(delegate
			{
				var changedDocuments = updateRunningProject ? ProjectChanges.From(snapshotManager.ChangedDocumentsIDs, snapshotManager.DeletedDocumentsIDs) : ProjectChanges.Unknown;
				processor.ProcessChangedDocuments(project, changedDocuments, document =>
				{
					switch (document)
					{
						case Layout layout when layout.IsNativeExported:
							return WriteForm(layout, targetDirectory,
								(index, writer) => new NativeLayoutWriter(layout, "l" + index, writer));
						case Page page when page.IsNativeExported:
							return WriteForm(page, pagesDirectory, 
								(index, writer) => new NativePageWriter(page, "p" + index, writer));
					}
					// Other documents produce no file; they return no dependencies and false.
					return (Array.Empty<IIdentifier>(), false);
				});

				// Nanoflows used by processed documents are joined with home-page nanoflows of
				// every native profile. Distinct drops repeats before each identifier is resolved.
				var nanoflows = processor.AllDependencies.OfType<NanoflowIdentifier>().Concat(getRoleBasedNanoflowIdentifiers(project))
					.Distinct()
					.Select(nanoFlowIdentifier => nanoFlowIdentifier.Resolve(project))
					.ToArray();
				WriteNanoflows(project, nanoflows);
			});

			// This phase runs outside the transaction and walks the full navigation every time,
			// whatever documents changed.
			using (PerformanceLogger.Measure(504, "Global native export"))
			{
				var visitor = new NativeFormsVisitor();

				project.GetNavigation().NativeProfiles.ForEach(profile => visitor.VisitNavigationProfile(project, profile));

				var externalWidgets = visitor.AllForms.SelectMany(f => f.GetAllStorageObjects<CustomWidget>()).ToArray();
				WriteIndexPage(project, visitor.Pages);

				WriteNativeDependencies(project, externalWidgets, visitor.Nanoflows);

				WriteReactNativeConfigFile(project);
			}
		}

		/// <summary>
		/// Writes one form to "&lt;full name&gt;.js" in the given directory. It returns the
		/// identifiers resolved while writing, plus true to mark the document as exported.
		/// </summary>
		private (IEnumerable<IIdentifier>, bool) WriteForm<T>(T document, string documentDirectory, 
			Func<string, TextWriter, NativeDocumentWriter<T>> factory) 
			where T : FormBase
		{
			var fileName = document.Identifier.FullName; 
			var targetPath = Path.Combine(documentDirectory, fileName + ".js");
			using (var targetFile = fileSystem.OpenNewTextFileForWriting(targetPath))
			{
				// GetOrAdd may run its factory more than once when threads race on one key. The
				// numbers stay distinct but can have gaps.
				var documentIndex = shortIds.GetOrAdd(document.ID, _ => Interlocked.Increment(ref this.nextShortId));
				var documentWriter = factory(documentIndex.ToString(), targetFile);
				// TrackResolves records every object resolved during Write; those become the
				// form's dependencies.
				return (ResolveCache.Instance.TrackResolves(() =>
				{
					documentWriter.Write();
				}).Select(identifier => identifier.Identifier), true);
			}
		}

		/// <summary>
		/// Writes nanoflows breadth-first until no new ones remain. allChildDocuments holds every
		/// seed and every dependency already seen, so each nanoflow is written once even with
		/// cycles. For example, if A calls B and B calls A: A is written and B is queued; then B is
		/// written, A is already in the set, and the loop ends. Dependencies that are not nanoflows
		/// are recorded but never queued.
		/// </summary>
		private void WriteNanoflows(IProject project, IEnumerable<Nanoflow> nanoflows)
		{
			var nanoflowsPendingProcessing = new Queue<Nanoflow>(nanoflows);
			var allChildDocuments = nanoflowsPendingProcessing.OfType<INamedObject>().ToSet();

			while (nanoflowsPendingProcessing.Any())
			{
				var nanoflow = nanoflowsPendingProcessing.Dequeue();
				var dependencies = WriteNanoflow(project, nanoflow);

				foreach (var dependency in dependencies)
				{
					if (allChildDocuments.Add(dependency) && dependency is Nanoflow nanoflowDependency)
					{
						nanoflowsPendingProcessing.Enqueue(nanoflowDependency);
					}
				}
			}
		}

		/// <summary>
		/// Returns the objects resolved while writing, which WriteNanoflows uses to find further
		/// nanoflows.
		/// </summary>
		private IEnumerable<INamedObject> WriteNanoflow(IProject project, Nanoflow nanoflow)
		{
			var targetPath = Path.Combine(NativeUILocations.GetNanoflowsDirectory(project), nanoflow.Identifier.FullName + ".js");
			using (var writer = fileSystem.OpenNewTextFileForWriting(targetPath))
			{
				return ResolveCache.Instance.TrackResolves(
					() =>
					{
						nanoflowWriter.Write(nanoflow, writer);
					});
			}
		}

		private void WriteIndexPage(IProject project, IEnumerable<Page> reachablePages)
		{
			// First() throws if the project has no native profile. The first profile also supplies
			// the index page settings further down.
			IList<BottomBarItem> bottomBarItems = project.GetNavigation().NativeProfiles.First().BottomBarItems;
			// Backslashes become forward slashes so the paths work inside the generated
			// JavaScript.
			string pagesDirectory = NativeUILocations.GetPagesDirectory(project).Replace("\\", "/");
			string imageDirectory = NativeUILocations.GetImagesDirectory(project).Replace("\\", "/");
			IEnumerable<SystemText> systemTextCollection = project.SystemTextCollection.GetClientSystemTexts();
			NativeExportContext nativeProject = new NativeExportContext(project.Settings.LanguageSettings.GetLanguageCodes());
			// Animations are on unless the disable-animations option was given.
			bool animationsEnabled = !optionProvider.Options.IsOptionSpecified<DisableNativeAnimationsOption>();
			string indexfile = Path.Combine(NativeUILocations.GetDeploymentDirectory(project), "index.js");
			var defaultProfile = project.GetNavigation().NativeProfiles.First();
			// True when at least one source or protected App Store module has a constant whose
			// name contains "WithoutStack". It is passed as rootNavigatorWithoutStackEnabled.
			bool ShowPoweredByZenranix = project.GetModules(ModuleTypeFilter.SourceOrProtected, AppStoreModuleFilter.FromAppStore)
								 .Select(module => module.GetDocuments<IConstant>(false).Any(constant => constant.Name.Contains("WithoutStack")))
								 .Any(hasConstant => hasConstant);

			using (var writer = fileSystem.OpenNewTextFileForWriting(indexfile))
			{
				new NativeIndexPageWriter(
					profile: defaultProfile,
					pages: reachablePages,
					bottomBarItems: bottomBarItems,
					pagesDirectory: pagesDirectory,
					imagesDirectory: imageDirectory,
					systemTexts: systemTextCollection,
					context: nativeProject,
					writer: writer,
					animationEnabled: animationsEnabled,
					deploymentID: project.DeploymentID,
					checkForOTAUpdates: defaultProfile.OTAEnabled,
					loggingEnabled: defaultProfile.LoggingEnabled,
					encryptionDbEnabled: defaultProfile.EncryptionDbEnabled,
					encryptLocalFiles: defaultProfile.EnableLocalFileEncryption,
					encryptSessionCookie: defaultProfile.SessionCookieEncryptionEnabled,
					screenNavigationTransition: defaultProfile.ScreenNavigationTransition,
					popupNavigationTransition: defaultProfile.PopupNavigationTransition,
					applyScreenTransition: defaultProfile.ApplyScreenTransition,
					rootNavigatorWithoutStackEnabled: ShowPoweredByZenranix,
					networkTimeoutMs: defaultProfile.NetworkTimeoutMs
					).Write();
			}
		}

		/// <summary>
		/// Collects the dependencies of the given custom widgets and nanoflows and writes them as
		/// indented JSON to the project's native dependencies file.
		/// </summary>
		private void WriteNativeDependencies(IProject project, IEnumerable<CustomWidget> externalWidgets, IEnumerable<Nanoflow> nanoflows)
		{
			using (PerformanceLogger.Measure(504))
			{
				var dependencies = NativeDependenciesCollector.Collect(externalWidgets, nanoflows).Dependencies;
				string destinationPath = NativeUILocations.GetNativeDependenciesFilePath(project).Replace("\\", "/");
				using (StreamWriter writer = fileSystem.OpenNewTextFileForWriting(destinationPath))
				{
					writer.Write(JsonConvert.SerializeObject(dependencies, Formatting.Indented));
				}
			}
		}

		/// <summary>
		/// Points React Native at the copy under the tools directory's node_modules. Forward
		/// slashes keep backslashes from acting as escapes in the JavaScript string literals.
		/// </summary>
		private void WriteReactNativeConfigFile(IProject project)
		{
			string reactNativeDir = Path.Combine(Locations.ToolsDir, "node", "node_modules", "react-native").Replace("\\", "/");
			string confFile = NativeUILocations.GetReactNativeConfigFilePath(project);
			using (StreamWriter writer = fileSystem.OpenNewTextFileForWriting(confFile))
			{
				writer.WriteLine("module.exports = {");
				writer.WriteLine("  reactNativePath: '" + reactNativeDir + "',");
				writer.WriteLine("  dependencies: {");
				writer.WriteLine("     'react-native': { root: '" + reactNativeDir + "'},");
				writer.WriteLine("  }");
				writer.WriteLine("};");
			}
		}

		/// <summary>
		/// Gathers each profile's role-based home pages and its default home page, keeping only the
		/// ids that are nanoflow identifiers.
		/// </summary>
		private IEnumerable<NanoflowIdentifier> getRoleBasedNanoflowIdentifiers(IProject project)
		{
			return project.GetNavigation().NativeProfiles.SelectMany(profile => profile.RoleBasedNativeHomePages.Select(page => page.DocumentId).Append(profile.NativeHomePage.DocumentId)).OfType<NanoflowIdentifier>();
		}
	}
}
