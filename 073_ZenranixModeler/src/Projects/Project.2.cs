/*
 * Holds the model of one app: its project-level documents, its regular modules, its protected
 * modules and a read-only clone of the system module, with the file paths derived from the project
 * file. It also runs project conversion, reports duplicate module names and duplicate remote
 * entity sources, and raises change events. ProjectDocument subclasses raise the project's
 * StructureChanged after each undo commit. The two document type bases build those documents by
 * reflection from a constructor that takes the project. ProjectDocumentTreeWalk visits documents
 * breadth-first, at most once each, and carries a trace of how each document was reached.
 */
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Preview;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Version;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Diagnostics;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Projects
{
    /// <summary>
    /// The public constructor makes the project its own storage container and fills in one document
    /// per registered project document type. Module lists are kept in two places: regular modules
    /// (user and app store) in one list, protected modules in another.
    /// </summary>
    [UINameAttribute("App")]
    [ModelClass("Projects", "Project", SdkName = "Projects$Project")]
    public sealed class Project : StorageUnit, IProjectInternal
    {
        /// <summary>
        /// Joined with ProjectDir by MergeMarkerFilePath.
        /// </summary>
        public const string MERGE_MARKER_FILE_NAME = "modeler-merge-marker";

        public const bool DEFAULT_IS_SYSTEM_PROJECT = false;

        /// <summary>
        /// Filled by the public constructor from the registered project document types. Settings,
        /// Security and SystemTextCollection each take the first document of their kind from this
        /// list.
        /// </summary>
        private readonly IList<ProjectDocument> projectDocuments;
        /// <summary>
        /// Both user and app store modules live here; FromAppStore tells them apart in GetModules.
        /// </summary>
        private readonly IList<IModule> modules;
        /// <summary>
        /// Only modules with ProtectedModuleMetadata are accepted here. The runtime module list
        /// contributes their loaded implementation modules, not the modules themselves.
        /// </summary>
        private readonly IList<IModule> protectedModules = new List<IModule>();
        private ProjectConversion projectConversion;
        private bool isSystemProject;

        /// <summary>
        /// Assigned only by the public constructor; the testing constructor leaves it null.
        /// </summary>
        public IDictionary<string, object> ProjectPluginState { get; }

        #region Events and event firing

        /// <summary>
        /// Raised through RaiseStructureChanged, which ProjectDocument calls after every undo
        /// commit.
        /// </summary>
        public event Action StructureChanged;
        public event Action<IModule> ModuleAdded;

        public event Action<IDocument, bool> DocumentAdded;

        public event Action<IDocument, bool> DocumentContentsChanged;

        /// <summary>
        /// The handler is copied to a local first, so a handler removed between the null check and
        /// the call cannot cause a null invocation.
        /// </summary>
        public void RaiseDocumentAdded(IDocument document, bool addedByUser)
        {
            var documentAdded = DocumentAdded;
            if (documentAdded != null)
            {
                documentAdded(document, addedByUser);
            }
        }

        /// <summary>
        /// The document is postprocessed before handlers run, so they see its postprocessed state.
        /// onlyVisualChanges is passed through to them unchanged.
        /// </summary>
        public void RaiseDocumentContentsChanged(IDocument document, bool onlyVisualChanges = false)
        {
            new Postprocessor().Postprocess(document);
            var documentContentsChanged = DocumentContentsChanged;
            if (documentContentsChanged != null)
            {
                documentContentsChanged(document, onlyVisualChanges);
            }
        }

        #endregion

        /// <summary>
        /// A null identifier and a failed resolution both yield null rather than an exception.
        /// Lookup goes through the shared ResolveCache with this project as context.
        /// </summary>
        public T Resolve<T>(IIdentifier<T> identifier) where T : class, IIdentifiable
        {
            if (identifier == null) return null;
            var result = ResolveCache.Instance.Resolve(identifier, this);
            return result.Successful ? result.Value : null;
        }

        public IUsages CollectUsages()
        {
            return Usages.Collect(this);
        }

        /// <summary>
        /// Gathers the inferred usages of every IHasInferredUsages object found by All (called with
        /// true), flattens them, and drops usages that have no identifier.
        /// </summary>
        public IEnumerable<Usage> CollectInferredUsages()
        {
            return this.All<IHasInferredUsages>(true).SelectMany(hasInferredUsages => hasInferredUsages.CollectInferredUsages()).Where(usage => usage.Identifier != null);
        }

        /// <summary>
        /// First throws if the project holds no SystemTextCollection document.
        /// </summary>
        public SystemTextCollection SystemTextCollection
        {
            get { return this.ProjectDocuments.OfType<SystemTextCollection>().First(); }
        }

        #region Converting

        /// <summary>
        /// True when either one-time conversions or the system text fix are pending.
        /// </summary>
        public bool ConversionNeeded()
        {
            return ProjectConversion.OneTimeConversionsNeeded() || SystemTextCollection.SystemTextsFixNeeded();
        }

        /// <summary>
        /// FilePath stays set whatever the outcome. The steps run in this order with this project
        /// temporarily installed as ModelerCore's current project: one-time conversions, system
        /// text fix, access rules, then clearing old object properties. A cancellation returns
        /// false; any other exception propagates.
        /// </summary>
        public bool ConvertProject(string projectFilePath, ConversionMode mode)
        {
            FilePath = projectFilePath;
            return this.HackProjectInstance(( ) =>
                {
                    try
                    {
                        ProjectConversion.ApplyOneTimeConversions(mode);
                        SystemTextCollection.ApplySystemTextsFix();
                        this.Security.ApplyAccessRules();
                        new OldObjectCleaner(Database.TypeCache).ClearOldObjectProperties(this);
                        return true;
                    }
                    catch (OperationCanceledException)
                    {
                        return false;
                    }
                });
        }

        #endregion

        /// <summary>
        /// Adapts a plain action to the generic overload by returning true.
        /// </summary>
        private void HackProjectInstance(Action action)
        {
            HackProjectInstance(() =>
                {
                    action();
                    return true;
                });
        }

        /// <summary>
        /// Swaps the global current project for the duration of func. The finally block restores
        /// the previous project even when func throws.
        /// </summary>
        private T HackProjectInstance<T>(Func<T> func)
        {
            // Hack!
            var originalproject = ModelerCore.Instance.Project;
            ModelerCore.Instance.Project = this;
            try
            {
                return func();
            }
            finally
            {
                ModelerCore.Instance.Project = originalproject;
            }
        }

        #region Postprocess

        /// <summary>
        /// Postprocesses the system module clone.
        /// </summary>
        void IPostprocess.Postprocess()
        {
            new Postprocessor().Postprocess(MySystemModule);
        }

        #endregion

        /// <summary>
        /// First throws if no IProjectSettings document exists.
        /// </summary>
        public IProjectSettings Settings
        {
            get { return ProjectDocuments.OfType<IProjectSettings>().First(); }
        }

        #region Modules

        /// <summary>
        /// The category flags combine. Results come in this order: the system module (only if one
        /// exists and this is not itself a system project), user modules by SortIndex, app store
        /// modules by Name, then the unlocked protected modules. Protected modules are included
        /// only when the AppStore flag is set.
        /// </summary>
        public IList<IModule> GetModules(ModuleCategory moduleCategory)
        {
            var resultModules = new List<IModule>();
            if (moduleCategory.HasFlag(ModuleCategory.System) && MySystemModule != null && !IsSystemProject)
            {
                resultModules.Add(MySystemModule);
            }
            if (moduleCategory.HasFlag(ModuleCategory.User))
            {
                resultModules.AddRange(modules.Where(m => !m.FromAppStore).OrderBy(m => m.SortIndex));
            }
            if (moduleCategory.HasFlag(ModuleCategory.AppStore))
            {
                resultModules.AddRange(modules.Where(m => m.FromAppStore).OrderBy(m => m.Name));
                resultModules.AddRange(ProtectedModulesUnlocker.GetModules(protectedModules));
            }
            return resultModules;
        }

        #endregion

        IProject IHasContext.GetProject()
        {
            return this;
        }

        /// <summary>
        /// Goes through the internal interface, which takes the first IProjectSecurityInternal
        /// document; First throws if there is none.
        /// </summary>
        public IProjectSecurity Security => ((IProjectInternal)this).SecurityInternal;

        IProjectSecurityInternal IProjectInternal.SecurityInternal => ProjectDocuments.OfType<IProjectSecurityInternal>().First();

        /// <summary>
        /// Only protected modules are accepted. The Remove result is ignored, so deleting a module
        /// that is not in the list does nothing.
        /// </summary>
        public void DeleteProtectedModule(IModule module)
        {
            if (!module.ProtectedModuleMetadata.HasValue)
                throw new ArgumentException("The module is not a protected module.");

            protectedModules.Remove(module);
        }

        /// <summary>
        /// Container is set before the module is added. There is no duplicate check.
        /// </summary>
        public void AddProtectedModule(IModule module)
        {
            if (!module.ProtectedModuleMetadata.HasValue)
                throw new ArgumentException("The module is not a protected module.");

            module.Container = this;
            protectedModules.Add(module);
        }

        /// This removes the module without deleting its content. You need to do that manually.
        public void UnsafeDeleteModule(IModule module)
        {
            // Protected modules are refused here; they go through AddProtectedModule and
            // DeleteProtectedModule instead.
            if (module.ProtectedModuleMetadata.HasValue)
                throw new ArgumentException("This is a protected module.");

            modules.Remove(module);
        }

        /// <summary>
        /// Raises no ModuleAdded event; AddModule is the variant that does.
        /// </summary>
        public void UnsafeAddModule(IModule module)
        {
            if (module.ProtectedModuleMetadata.HasValue)
                throw new ArgumentException("This is a protected module.");

            module.Container = this;
            modules.Add(module);
        }

        /// <summary>
        /// Checks the name against module names from every category, including the system and
        /// protected modules.
        /// </summary>
        public Result ValidateModuleName(string name)
        {
            return IdentifierUtil.ValidateName<Module>(name, GetModules(ModuleCategory.SystemAndAppStoreAndUser).Select(m => m.Name), Module.NameConfig);
        }

        /// <summary>
        /// Candidate names are checked against existing usages and current module names, and each
        /// candidate is wrapped in a ModuleIdentifier for the usage check.
        /// </summary>
        public string GetUniqueModuleName(string prefix)
        {
            return CollectUsages().GetUniqueName(prefix, GetModules(ModuleCategory.SystemAndAppStoreAndUser).Select(m => m.Name), moduleName => new ModuleIdentifier(moduleName));
        }

        /// <summary>
        /// Adding first means a protected module throws before any ModuleAdded handler runs.
        /// </summary>
        public void AddModule(IModule module)
        {
            UnsafeAddModule(module);
            ModuleAdded?.Invoke(module);
        }

        public void RaiseStructureChanged()
        {
            StructureChanged?.Invoke();
        }

        /// <summary>
        /// Module names are compared case-insensitively across regular and protected modules. For
        /// example, "Admin" and "admin" produce one CE0128 error located at both modules. The
        /// system module is left out of both checks.
        /// </summary>
        public void Check(IProblems problems)
        {
            foreach (var (moduleName, moduleList) in modules.Concat(protectedModules).DuplicatesAsDictionary(m => m.Name, StringComparer.InvariantCultureIgnoreCase))
            {
                problems.AddError(ProblemDescriptions.CE0128__DUPLICATE_MODULE_NAME(moduleName)).AtLocations(moduleList.Select(m => new ProjectLocation(m)));
            }

            // Remote sources count as equal when IsEqualTo says so.
            var remoteSourceEqualityComparer = new GenericEqualityComparer<RemoteEntitySource>((x, y) => x.IsEqualTo(y));
            // References to externally defined entities from another model + via database connection from the same model and same table
            IEnumerable<IEnumerable<IEntity>> nonUniqueMappings = GetModules(ModuleCategory.AppStoreAndUser)
                .SelectMany(module => module.DomainModel.Entities)
                .Select(entity => entity.Source).OfType<RemoteEntitySource>()
                .DuplicatesAsDictionary(remoteSource => remoteSource, remoteSourceEqualityComparer)
                .Select(kvp => kvp.Value.Select(source => source.Container));
            // Each group of entities sharing a remote source yields one CE6609 error attached to
            // all of them.
            foreach (IEnumerable<IEntity> remotelyMappedEntities in nonUniqueMappings)
            {
                problems.AddError(ProblemDescriptions.CE6609__REMOTE_ENTITY_WITH_SAME_REMOTE_SOURCE_ALREADY_EXISTS).AtMany(remotelyMappedEntities);
            }
        }

        #region Ctors

        /// <summary>
        /// Chains to the private constructor with no container, then makes the project its own
        /// storage container.
        /// </summary>
        public Project() : this((IStorageUnit)null)
        {
            this.StorageContainer = this;

            foreach (var type in Plugins.PluginBase<DocumentTypeRegistry>.Instance.ProjectDocumentTypes)
            {
                projectDocuments.Add(type.CreateDocument(this));
            }

            // Without an initialized core or system module, MySystemModule stays null, which
            // GetModules checks for.
            if (ModelerCore.IsInitialized && ModelerCore.Instance.SystemModule != null)
            {
                MySystemModule = Replicator.MakeClone(ModelerCore.Instance.SystemModule, this);
                MySystemModule.IsEditable = false;
                MySystemModule.IsSystemModule = true;
            }

            ModelVersion = "unversioned";
            ModelDescription = "";
            DeploymentID = "";
            ProjectPluginState = new Dictionary<string, object>();
        }

        /// <summary>
        /// Throws unless forTesting is true. Leaves projectConversion, MySystemModule and
        /// ProjectPluginState null and adds no documents.
        /// </summary>
        internal Project(bool forTesting)
            : base(null)
        {
            if (!forTesting) { throw new InvalidOperationException(); }

            projectDocuments = new List<ProjectDocument>();
            modules = new List<IModule>();
            isSystemProject = false;
        }

        /// <summary>
        /// Shared setup for the public constructor: empty lists, a conversion bound to this
        /// project, and a non-system project flag.
        /// </summary>
        private Project(IStorageUnit container) : base(container)
        {
            projectDocuments = new List<ProjectDocument>();
            modules = new List<IModule>();
            projectConversion = new ProjectConversion(this);
            isSystemProject = false;
        }

        #endregion

        #region Model properties

        [ModelProperty("ProjectDocuments", RetentionType.StoredAsUnits, SdkName = "projectDocuments", IsPublic = true)]
        public IList<ProjectDocument> ProjectDocuments
        {
            get { return projectDocuments; }
        }

        /// <summary>
        /// Shares the model name "Modules" with RuntimeModules. This stored view holds only the
        /// regular modules.
        /// </summary>
        [ModelProperty("Modules", RetentionType.Stored, SdkName = "modules", IsPublic = true)]
        private IList<IModule> ModulesStorage
        {
            get { return modules; }
        }

        /// <summary>
        /// Runtime view of "Modules", rebuilt by GetRuntimeModules on every read.
        /// </summary>
        [ModelProperty("Modules", RetentionType.Runtime, SdkName = "modulesRuntime", IsPublic = true)]
        private IList<IModule> RuntimeModules
        {
            get { return GetRuntimeModules(); }
        }

        [ModelProperty("ProjectConversion", RetentionType.Stored, SdkName = "projectConversion", IsPublic = true)]
        public ProjectConversion ProjectConversion
        {
            get { return projectConversion; }
            // Rejects null, then reparents the conversion to this project.
            private set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                projectConversion = value;
                value.Container = this;
            }
        }

        /// <summary>
        /// When true, GetModules omits the system module.
        /// </summary>
        [ModelProperty("IsSystemProject", RetentionType.Stored, SdkName = "isSystemProject", IsPublic = true)]
        public bool IsSystemProject
        {
            get { return isSystemProject; }
            private set
            {
                isSystemProject = value;
            }
        }
        #endregion

        #region Paths

        /// <summary>
        /// Not a model property. Every path getter below ends in CheckFilePath and throws while
        /// this is null or empty.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// For example, FilePath "/work/Shop/Shop.proj" gives "Shop".
        /// </summary>
        public string Name
        {
            get
            {
                CheckFilePath();
                return Path.GetFileNameWithoutExtension(FilePath);
            }
        }

        /// <summary>
        /// Based on the project directory's name, not the file name.
        /// </summary>
        public string SafeName => new DirectoryInfo(ProjectDir).Name.ReplaceInvalidChars(false);

        /// <summary>
        /// For example, "/work/Shop/Shop.proj" gives "/work/Shop".
        /// </summary>
        public string ProjectDir
        {
            get
            {
                CheckFilePath();
                return Path.GetDirectoryName(FilePath);
            }
        }

        private void CheckFilePath()
        {
            if (string.IsNullOrEmpty(FilePath)) throw new InvalidOperationException("FilePath is not set.");
        }

        /// <summary>
        /// All deployment paths chain from ProjectDir. For example, MdpFilePath becomes
        /// "/work/Shop/deployment/model/model.mdp" and HsqldbDir becomes
        /// "/work/Shop/deployment/data/database/hsqldb".
        /// </summary>
        public string DeploymentDir
        {
            get { return Path.Combine(ProjectDir, "deployment"); }
        }

        public string MdpFilePath
        {
            get { return Path.Combine(Path.Combine(DeploymentDir, "model"), "model.mdp"); }
        }

        public string PackagesDir
        {
            get { return Path.Combine(ProjectDir, "packages"); }
        }

        public string DataDir
        {
            get { return Path.Combine(DeploymentDir, "data"); }
        }

        public string DatabaseDir
        {
            get { return Path.Combine(DataDir, "database"); }
        }

        public string HsqldbDir
        {
            get { return Path.Combine(DatabaseDir, "hsqldb"); }
        }

        public string FilesDir
        {
            get { return Path.Combine(DataDir, "files"); }
        }

        #endregion

        public event Action<Sprint> SprintChanged;

        /// <summary>
        /// Starts as NO_SPRINT until assigned.
        /// </summary>
        private Sprint sprint = Sprint.NO_SPRINT;

        public Sprint Sprint
        {
            get { return sprint; }
            // Every assignment raises SprintChanged, even when the value is unchanged.
            set
            {
                sprint = value;
                RaiseSprintChanged(sprint);
            }
        }

        private void RaiseSprintChanged(Sprint newSprint)
        {
            var copy = SprintChanged;
            if (copy != null)
            {
                copy(newSprint);
            }
        }

        #region deploymentID manipulation

        public string DeploymentID { get; set; }

        /// <summary>
        /// Runtime-only model property exposing DeploymentID, which the public constructor defaults
        /// to "".
        /// </summary>
        [ModelProperty("DeploymentID", RetentionType.Runtime, SdkName = "deploymentID", IsPublic=true)]
        private string RuntimeDeploymentID
        {
            get { return GetRuntimeDeploymentID(); }
        }

        private string GetRuntimeDeploymentID()
        {
            return DeploymentID;
        }

        #endregion

        #region runtime Version manipulation

        /// <summary>
        /// Static; reports the modeler's version text, not anything stored in the project.
        /// </summary>
        [ModelProperty("RuntimeVersion", RetentionType.Runtime, SdkName = "runtimeVersion", IsPublic = true)]
        private string RuntimeVersion
        {
            get { return GetRuntimeVersion(); }
        }

        private static string GetRuntimeVersion()
        {
            return ModelerVersion.GetVersionText();
        }

        #endregion

        #region runtime ModelVersion manipulation

        public string ModelVersion { get; set; }

        /// <summary>
        /// Runtime-only model property; the public constructor defaults ModelVersion to
        /// "unversioned".
        /// </summary>
        [ModelProperty("ModelVersion", RetentionType.Runtime, SdkName = "modelVersion", IsPublic = true)]
        private string RuntimeModelVersion
        {
            get { return GetRuntimeModelVersion(); }
        }

        private string GetRuntimeModelVersion()
        {
            return ModelVersion;
        }

        #endregion

        #region runtime SprintrProjectName manipulation

        public string SprintrProjectName { get; set; }

        /// <summary>
        /// Runtime-only model property exposing SprintrProjectName, which no constructor sets.
        /// </summary>
        [ModelProperty("SprintrProjectName", RetentionType.Runtime, SdkName = "sprintrProjectName", IsPublic = true)]
        private string RuntimeSprintrProjectName
        {
            get { return GetRuntimeSprintrProjectName(); }
        }

        private string GetRuntimeSprintrProjectName()
        {
            return SprintrProjectName;
        }

        #endregion

        public string ModelDescription { get; set; }

        /// <summary>
        /// Assigned only in the public constructor, as a non-editable clone flagged as the system
        /// module.
        /// </summary>
        public IModule MySystemModule { get; }

        /// <summary>
        /// The system module entry comes from SystemModule.GetRuntimeSystemModule, not from the
        /// MySystemModule clone. ToList materializes a new list on each call.
        /// </summary>
        private IList<IModule> GetRuntimeModules()
        {
            // The order is the runtime system module first, then regular modules, then protected
            // implementations. Each protected module is expected to have metadata; one whose
            // implementation did not load is left out.
            var result =
                ObjectUtil.Singleton<IModule>(SystemModule.GetRuntimeSystemModule(this))
                .Concat(modules)
                .Concat(protectedModules.Where(p => p.ProtectedModuleMetadata.Value.ImplementationModule.Successful).Select(p => p.ProtectedModuleMetadata.Value.ImplementationModule.Value));
            return result.ToList();
        }

        /// <summary>
        /// The marker file sits directly in the project directory.
        /// </summary>
        public string MergeMarkerFilePath
        {
            get
            {
                return Path.Combine(ProjectDir, MERGE_MARKER_FILE_NAME);
            }
        }
    }


    #region ProjectDocument

    /// <summary>
    /// Base for documents owned directly by the project rather than by a module, so GetModule
    /// returns null.
    /// </summary>
    [ModelClass("Projects", "ProjectDocument", SdkName = "Projects$ProjectDocument")]
    public abstract class ProjectDocument : Document
    {
        /// <summary>
        /// Subscribes to UndoManager's AfterCommit so every commit raises the owning project's
        /// StructureChanged.
        /// </summary>
        protected ProjectDocument(IProject container) : base(container)
        {
            UndoManager.AfterCommit += UndoManager_OnAfterCommit;
        }

        private void UndoManager_OnAfterCommit(bool onlyVisualChanges)
        {
            GetProject().RaiseStructureChanged();
        }

        #region IDocument Members

        public override IModule GetModule()
        {
            return null;
        }

        /// <summary>
        /// Casts the storage container; a container that is not an IProject makes this throw.
        /// </summary>
        public override IProject GetProject()
        {
            return (IProject)StorageContainer;
        }

        /// <summary>
        /// Looked up in the registry on every read.
        /// </summary>
        public IProjectDocumentType Type
        {
            get { return DocumentTypeRegistry.Instance.Get(this); }
        }

        public override string GetHelpPageName()
        {
            return "project";
        }

        #endregion
    }

    #endregion

    #region ProjectDocumentType

    /// <summary>
    /// Base type for project documents that have a view.
    /// </summary>
    public abstract class ProjectDocumentType<T> : DocumentType<T>, IProjectDocumentType
        where T : ProjectDocument
    {
        public abstract float Weight { get; }
        public abstract bool HasUserInterfaceTexts { get; }

        /// <summary>
        /// Uses reflection to find a public constructor accepting the project's runtime type, then
        /// invokes it with the project. Each document class needs such a constructor.
        /// </summary>
        public ProjectDocument CreateDocument(IProject project)
        {
            return (ProjectDocument)Type.GetConstructor(new[] { project.GetType() }).Invoke(new object[] { project });
        }

        public ProjectExplorerNode CreateProjectExplorerNode(IExplorerOperations explorerOperations, ProjectDocument document, ProjectExplorerTreeInfo info)
        {
            // The explorer node has no name of its own and is labeled with this type's Name.
            return DocumentNode.NewNonNamed(explorerOperations, document, info, this.Name);
        }
    }

    #endregion

    #region ProjectDocumentTypeNoView

    /// <summary>
    /// Same creation and explorer behavior as ProjectDocumentType, for document types without a
    /// view.
    /// </summary>
    public abstract class ProjectDocumentTypeNoView<T> : DocumentTypeNoView<T>, IProjectDocumentType
        where T : ProjectDocument
    {
        public abstract float Weight { get; }
        public abstract bool HasUserInterfaceTexts { get; }

        public ProjectDocument CreateDocument(IProject project)
        {
            return (ProjectDocument)Type.GetConstructor(new[] { project.GetType() }).Invoke(new object[] { project });
        }

        public ProjectExplorerNode CreateProjectExplorerNode(IExplorerOperations explorerOperations, ProjectDocument document, ProjectExplorerTreeInfo info)
        {
            return DocumentNode.NewNonNamed(explorerOperations, document, info, this.Name);
        }
    }

    #endregion

    #region Tree walk

    /// <summary>
    /// The callback can queue more documents while it runs, so the walk reaches documents
    /// transitively.
    /// </summary>
    public class ProjectDocumentTreeWalk
    {
        /// <summary>
        /// Receives the walker so it can call AddWorkItem for referenced documents.
        /// </summary>
        private readonly Action<IDocument, ProjectDocumentTreeWalk> handleDocument;
        private readonly Queue<WorkItem> work = new Queue<WorkItem>();
        /// <summary>
        /// Each document is handled at most once; repeat entries are dequeued and skipped.
        /// </summary>
        private readonly HashSet<IDocument> visitedDocuments = new HashSet<IDocument>();
        /// <summary>
        /// Replaced by a copy of each item's trace just before that item is handled.
        /// </summary>
        private ApplicationTrace currentTrace = new ApplicationTrace();

        /// <summary>
        /// Falls back to "" if no trace is set.
        /// </summary>
        public string CurrentTrace => currentTrace?.ToString() ?? "";

        public ProjectDocumentTreeWalk(Action<IDocument, ProjectDocumentTreeWalk> handleDocument)
        {
            this.handleDocument = handleDocument;
        }

        private void AddStep(string text)
        {
            currentTrace.AddStep(text);
        }

        private void RemoveStep()
        {
            currentTrace.RemoveStep();
        }

        private void AddStep(IDocumentObject obj)
        {
            currentTrace.AddStep(obj.TypeAndName());
        }

        /// <summary>
        /// The FIFO queue makes the walk breadth-first, and the loop keeps going while handlers
        /// queue more items. For example, if the handler for A calls AddWorkItem(B, "via x"), B's
        /// trace becomes A's trace plus A plus "via x".
        /// </summary>
        public void DoWork()
        {
            while (work.Count > 0)
            {
                WorkItem item = work.Dequeue();
                if (visitedDocuments.Add(item.Document))
                {
                    currentTrace = item.Trace.Duplicate();
                    AddStep(item.Document);
                    handleDocument(item.Document, this);
                    RemoveStep();
                }
            }
        }

        /// <summary>
        /// The step is added only long enough to snapshot the trace into the item, so currentTrace
        /// is unchanged afterwards.
        /// </summary>
        public void AddWorkItem(IDocument document, string traceText)
        {
            AddStep(traceText);
            work.Enqueue(new WorkItem(document, currentTrace.Duplicate()));
            RemoveStep();
        }

        /// <summary>
        /// Pairs a document with the trace snapshot taken when it was queued.
        /// </summary>
        private class WorkItem
        {
            public IDocument Document { get; private set; }
            public ApplicationTrace Trace { get; private set; }

            public WorkItem(IDocument document, ApplicationTrace trace)
            {
                Debug.Assert(document != null);
                Debug.Assert(trace != null);

                Document = document;
                Trace = trace;
            }

            /// <summary>
            /// Shows the document's type and name followed by its trace.
            /// </summary>
            public override string ToString()
            {
                return Document.TypeAndName() + ": " + Trace;
            }
        }
    }

    #endregion
}
