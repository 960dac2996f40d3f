/*
 * Project is the root storage unit of an app model. It owns the project documents, the user
 * modules and the protected modules, and an optional per-project clone of the system module, and
 * it answers filtered and ordered queries over them. All folder and file paths are derived from
 * FilePath, so FilePath must be set before any of them is read. Runtime-only model properties are
 * computed on each read, while storage sees only the raw lists. Events are raised only by the
 * setters and Raise or Add methods that fire them; mutating the lists directly raises nothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.Versioning;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Collections;
using static MoreLinq.Extensions.PartitionExtension;

namespace Zenranix.Modeler.Projects
{
    [ModelClass("Projects", "Project", SdkName = "Projects$Project")]
    [UINameAttribute("App")]
    public sealed class Project : StorageUnit, IProjectInternal
    {
        /// <summary>
        /// Returns the live list held by the project, so callers that add or remove documents
        /// change the project itself.
        /// </summary>
        [ModelProperty("ProjectDocuments", RetentionType.Both, SdkName = "projectDocuments", IsPublic = true)]
        public IList<ProjectDocument> ProjectDocuments
        {
            get { return projectDocuments; }
        }

        /// <summary>
        /// Two model properties share the name "Modules". Storage sees only the user modules list,
        /// while runtime sees the list built by GetRuntimeModules, which also includes the runtime
        /// system module and protected module implementations.
        /// </summary>
        [ModelProperty("Modules", RetentionType.Storage, SdkName = "modules", IsPublic = true)]
        private IList<IModule> ModulesStorage
        {
            get { return modules; }
        }

        /// <summary>
        /// Builds a new list on every read, so later changes to the project are not reflected in a
        /// list already returned.
        /// </summary>
        [ModelProperty("Modules", RetentionType.Runtime, SdkName = "modulesRuntime", IsPublic = true)]
        private IList<IModule> RuntimeModules
        {
            get { return GetRuntimeModules(); }
        }

        [ModelProperty("ProjectConversion", RetentionType.Storage, SdkName = "projectConversion", IsPublic = true)]
        public ProjectConversion ProjectConversion
        {
            get { return projectConversion; }
            // Rejects null and makes this project the container of the conversion, so the
            // conversion always points back to its owner.
            private set
            {
                if (value == null) {
                    throw new ArgumentNullException("value");
                }
                projectConversion = value;
                value.Container = this;
            }
        }

        [ModelProperty("IsSystemProject", RetentionType.Storage, SdkName = "isSystemProject", IsPublic = true)]
        public bool IsSystemProject
        {
            get { return isSystemProject; }
            private set { isSystemProject = value; }
        }

        /// <summary>
        /// These runtime-only properties forward to getters and are not persisted; their values are
        /// read at the moment they are requested.
        /// </summary>
        [ModelProperty("DeploymentID", RetentionType.Runtime, SdkName = "deploymentID", IsPublic = true)]
        private string RuntimeDeploymentID
        {
            get { return GetRuntimeDeploymentID(); }
        }

        [ModelProperty("RuntimeVersion", RetentionType.Runtime, SdkName = "runtimeVersion", IsPublic = true)]
        private string RuntimeVersion
        {
            get { return GetRuntimeVersion(); }
        }

        [ModelProperty("ModelVersion", RetentionType.Runtime, SdkName = "modelVersion", IsPublic = true)]
        private string RuntimeModelVersion
        {
            get { return GetRuntimeModelVersion(); }
        }

        [ModelProperty("SprintrProjectName", RetentionType.Runtime, SdkName = "sprintrProjectName", IsPublic = true)]
        private string RuntimeSprintrProjectName
        {
            get { return GetRuntimeSprintrProjectName(); }
        }

        public const bool DEFAULT_IS_SYSTEM_PROJECT = false;

        /// <summary>
        /// Stays null when SystemModulePlugin has no system module; in that case every
        /// system-module branch in the module queries is skipped.
        /// </summary>
        private Module mySystemModule = null;

        /// <summary>
        /// Chains to the private constructor with a null container, then adds one document per
        /// registered project document type, clones the system module and sets the defaults:
        /// ModelVersion "unversioned", an empty description and an empty DeploymentID.
        /// </summary>
        public Project()
            : this(null)
        {
            foreach (IProjectDocumentType docType in Zenranix.Modeler.Utility.DIContainer.ServiceLocator.ObsoleteResolve<Zenranix.Modeler.Common.DocumentTypeRegistry>().ProjectDocumentTypes) {
                projectDocuments.Add(docType.CreateDocument(this));
            }

            if (ServiceLocator.ObsoleteResolve<Core.SystemModulePlugin>().SystemModule != null) {
                // The clone is made with this project as owner, its type is forced to System, and
                // it is postprocessed before the project uses it.
                mySystemModule =
                    (Module)ServiceLocator.ObsoleteResolve<Core.SystemModulePlugin>().SystemModule.MakeClone(
                        this);
                mySystemModule.Type = ModuleType.System;
                Postprocessing.Postprocessor.PostprocessElementTreeStatic(mySystemModule);
            }
            ModelVersion = "unversioned";
            ModelDescription = "";
            DeploymentID = "";
        }

        /// <summary>
        /// Test-only constructor that throws unless forTesting is true. Unlike the public
        /// constructor it creates no documents, no system module and no ProjectConversion, so
        /// Settings, Security and SystemTextCollection throw on a project built this way.
        /// </summary>
        internal Project(bool forTesting)
            : base(null)
        {
            if (!forTesting) {
                throw new InvalidOperationException();
            }

            projectDocuments = new List<ProjectDocument>();
            modules = new List<IModule>();
            isSystemProject = DEFAULT_IS_SYSTEM_PROJECT;
        }

        private Project(IStorageUnit container)
            : base(container)
        {
            projectDocuments = new List<ProjectDocument>();
            modules = new List<IModule>();
            projectConversion = new ProjectConversion(this, true);
            isSystemProject = DEFAULT_IS_SYSTEM_PROJECT;
        }

        public event Action StructureChanged;

        public event Action<IModule> ModuleAdded;

        /// <summary>
        /// The current sprint of the app on the Developer Portal (NO_SPRINT when there is none); set
        /// when the project is opened. SprintChanged fires on every assignment.
        /// </summary>
        public event Action<SprintrConnector.Sprint> SprintChanged;

        /// <summary>
        /// Starts as NO_SPRINT until the project is opened and a sprint is assigned.
        /// </summary>
        private SprintrConnector.Sprint sprint = SprintrConnector.Sprint.NO_SPRINT;

        public SprintrConnector.Sprint Sprint
        {
            get => sprint;
            // Raises SprintChanged on every assignment, including one that repeats the current
            // value.
            set
            {
                sprint = value;
                SprintChanged?.Invoke(sprint);
            }
        }

        public event Action<Modeler.Common.IDocumentBase, bool, Option<DocumentCreatedAnalyticsEvent.Source>> DocumentAdded;

        public event Action<IEnumerable<Common.IDocumentBase>, bool, ChangeSource> DocumentContentsChanged;

        /// <summary>
        /// These fields are readonly, but the lists they hold are mutated in place by the add and
        /// delete methods.
        /// </summary>
        private readonly IList<ProjectDocument> projectDocuments;

        private readonly IList<IModule> modules;

        /// <summary>
        /// No ModelProperty in this class exposes this list; it is filled only through
        /// AddProtectedModule.
        /// </summary>
        private readonly IList<Zenranix.Modeler.ProtectedModules.IProtectedModule> protectedModules =
            new List<Zenranix.Modeler.ProtectedModules.IProtectedModule>();

        private ProjectConversion projectConversion;

        private bool isSystemProject;

        /// <summary>
        /// A project is its own storage root: the getter always returns this project and the setter
        /// ignores any assigned value.
        /// </summary>
        public override IStorageUnit StorageContainer
        {
            get { return this; }
            set { }
        }

        public string FilePath { get; set; }

        /// <summary>
        /// Throws InvalidOperationException while FilePath is null or empty. For example, FilePath
        /// "C:\Apps\Shop\Shop.proj" gives the name "Shop".
        /// </summary>
        public string Name
        {
            get {
                CheckFilePath();
                return Path.GetFileNameWithoutExtension(FilePath);
            }
        }

        /// <summary>
        /// Built from the name of the project folder, not the file name, with invalid characters
        /// replaced; it throws through ProjectDir if FilePath is unset.
        /// </summary>
        public string SafeName
        {
            get { return NameUtil.ReplaceInvalidChars(new DirectoryInfo(ProjectDir).Name, false); }
        }

        /// <summary>
        /// For "C:\Apps\Shop\Shop.proj" this gives "C:\Apps\Shop". Every directory property below
        /// is built from this value.
        /// </summary>
        public string ProjectDir
        {
            get {
                CheckFilePath();
                return Path.GetDirectoryName(FilePath);
            }
        }

        private void CheckFilePath()
        {
            if (string.IsNullOrEmpty(FilePath)) {
                throw new InvalidOperationException("FilePath is not set.");
            }
        }

        /// <summary>
        /// The derived layout is ProjectDir\deployment\model\model.mdp,
        /// ProjectDir\deployment\data\database\hsqldb, ProjectDir\deployment\data\files and
        /// ProjectDir\packages.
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

        public string DeploymentID { get; set; }

        private string GetRuntimeDeploymentID()
        {
            return DeploymentID;
        }

        /// <summary>
        /// Static, so the result depends on the running modeler and not on this project.
        /// </summary>
        private static string GetRuntimeVersion()
        {
            return ModelerVersion.GetVersionWithBuildNumber();
        }

        public string ModelVersion { get; set; }

        private string GetRuntimeModelVersion()
        {
            return ModelVersion;
        }

        public string SprintrProjectName { get; set; }

        private string GetRuntimeSprintrProjectName()
        {
            return SprintrProjectName;
        }

        public string ModelDescription { get; set; }

        public IModule GetSystemModule()
        {
            return mySystemModule;
        }

        /// <summary>
        /// Replaces the field as given, without cloning the module, setting its container or
        /// changing its type as the constructor does.
        /// </summary>
        public void SetSystemModule(Module systemModule)
        {
            mySystemModule = systemModule;
        }

        private IList<IModule> GetRuntimeModules()
        {
            // The order is the runtime system module, then the user modules in list order, then
            // the implementation modules of protected modules. Protected modules whose
            // implementation did not resolve successfully are left out.
            return (SystemModule
                       .GetRuntimeSystemModule(this)
                       .Singleton()
                       .Concat(this.modules)
                       .Concat(this.protectedModules.Where(p => p.ImplementationModule.Successful).Select(p => p.ImplementationModule.Value)))
                .ToList();
        }

        public void RaiseDocumentAdded(Modeler.Common.IDocumentBase document, bool addedByUser, Option<DocumentCreatedAnalyticsEvent.Source> source)
        {
            // Copies the handler to a local variable, so a subscriber removed between the null
            // check and the call cannot cause a NullReferenceException.
            var handler = this.DocumentAdded;
            if (handler != null) {
                handler(document, addedByUser, source);
            }
        }

        public void RaiseModuleAdded(IModule module)
        {
            var handler = this.ModuleAdded;
            if (handler != null) {
                handler(module);
            }
        }

        public void RaiseDocumentContentsChanged(IEnumerable<Modeler.Common.IDocumentBase> documents, bool onlyVisualChanges = false, ChangeSource source = null)
        {
            // A null source is passed on to handlers as ChangeSource.Unspecified, so handlers
            // never receive null for it.
            DocumentContentsChanged?.Invoke(documents, onlyVisualChanges, source ?? ChangeSource.Unspecified);
        }

        public T Resolve<T>(IIdentifier<T> identifier) where T : class, IIdentifiable
        {
            // Returns null both for a null identifier and for a failed lookup in the shared
            // ResolveCache, so callers must check for null.
            if (identifier == null) {
                return null;
            }

            IResult<T> result = ResolveCache.Instance.Resolve(identifier, this);
            if (!result.Successful) {
                return null;
            }
            return result.Value;
        }

        public IEnumerable<Usage> CollectInferredUsages()
        {
            // Walks every storage object in the project, gathers the inferred usages of those that
            // provide them, and drops usages without an identifier.
            return StorageUtil.GetAllStorageObjects<IStorageObject>(this).OfType<IHasInferredUsages>().SelectMany(hasInferredUsages => hasInferredUsages.CollectInferredUsages()).Where(usage => usage.Identifier != null);
        }

        public IUsages CollectUsages()
        {
            return Modeler.Common.Usages.Collect(this);
        }

        public SystemTextCollection SystemTextCollection
        {
            // First() throws InvalidOperationException if no document of this type exists, as on a
            // project built with the test constructor.
            get { return this.ProjectDocuments.OfType<SystemTextCollection>().First(); }
        }

        public bool ConversionNeeded()
        {
            return ProjectConversion.OneTimeConversionsNeeded() || SystemTextCollection.SystemTextsFixNeeded();
        }

        /// <summary>
        /// FilePath is set before the steps run and stays set even if they are canceled. The steps
        /// run in this order: one-time conversions, the system texts fix, access rules, then
        /// clearing old object properties.
        /// </summary>
        public bool ConvertProject(string projectFilePath, ConversionMode mode)
        {
            FilePath = projectFilePath;
            try {
                ProjectConversion.ApplyOneTimeConversions(mode);
                this.SystemTextCollection.ApplySystemTextsFix();
                this.Security.ApplyAccessRules();
                new OldObjectCleaner(Database.TypeCache).ClearOldObjectProperties(this);
                return true;
            } catch (OperationCanceledException) {
                return false;
            }
        }

        public IProjectSettings Settings
        {
            get { return this.ProjectDocuments.OfType<IProjectSettings>().First(); }
        }

        public IReadOnlyList<IModule> GetOrderedModules(ModuleTypeFilter moduleTypeFilter, AppStoreModuleFilter appStoreModuleFilter = AppStoreModuleFilter.Both)
        {
            // Splits the modules by FromAppStore. Non-store modules sort the system module first
            // (false sorts before true) and then by SortIndex; store modules are appended by name.
            // For example, system, A(SortIndex 2), B(1) and store modules "Zeta" and "Alpha" give
            // system, B, A, Alpha, Zeta.
            var (partitionTrue, partitionFalse) = GetModules(moduleTypeFilter, appStoreModuleFilter).Partition(m => m.FromAppStore);
            IReadOnlyList<IModule> moduleAppStoreModules = partitionTrue.ToList();
            return partitionFalse
                .OrderBy(m => m.Type != ModuleType.System)
                .ThenBy(m => m.SortIndex)
                .Concat(moduleAppStoreModules.OrderBy(m => m.Name))
                .ToList();
        }

        /// <summary>
        /// The older form by category: the system module, the user modules by sort index, then the
        /// App Store modules by name followed by the protected modules.
        /// </summary>
        public IList<IModule> GetModules(ModuleCategory moduleCategory)
        {
            // The category flags combine, and each selected group is appended in the fixed order
            // System, User, AppStore. Protected modules count as AppStore here and follow the
            // store source modules in their list order.
            var resultModules = new List<IModule>();
            if (moduleCategory.HasFlag(ModuleCategory.System)) {
                resultModules.AddRange(GetModules(ModuleTypeFilter.System));
            }
            if (moduleCategory.HasFlag(ModuleCategory.User)) {
                resultModules.AddRange(GetModules(ModuleTypeFilter.Source, AppStoreModuleFilter.NotFromAppStore).OrderBy(m => m.SortIndex));
            }
            if (moduleCategory.HasFlag(ModuleCategory.AppStore)) {
                resultModules.AddRange(GetModules(ModuleTypeFilter.Source, AppStoreModuleFilter.FromAppStore).OrderBy(m => m.Name));
                resultModules.AddRange(GetModules(ModuleTypeFilter.Protected));
            }
            return resultModules;
        }

        public IReadOnlyList<IModule> GetModules(ModuleTypeFilter moduleTypeFilter, AppStoreModuleFilter appStoreModuleFilter = AppStoreModuleFilter.Both)
        {
            // An undefined filter value throws ArgumentOutOfRangeException.
            bool Filter(IModule m)
            {
                switch (appStoreModuleFilter) {
                    case AppStoreModuleFilter.FromAppStore:
                        return m.FromAppStore;
                    case AppStoreModuleFilter.NotFromAppStore:
                        return !m.FromAppStore;
                    case AppStoreModuleFilter.Both:
                        return true;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(appStoreModuleFilter), appStoreModuleFilter, null);
                }
            }

            var result = new List<IModule>();
            // The system module is returned only if it exists, passes the store filter and this
            // project is not itself a system project.
            if (moduleTypeFilter.HasFlag(ModuleTypeFilter.System) && mySystemModule != null && Filter(mySystemModule) && !IsSystemProject) {
                result.Add(mySystemModule);
            }

            // User modules keep their list order here; sorting happens only in GetOrderedModules
            // and the category overload.
            if (moduleTypeFilter.HasFlag(ModuleTypeFilter.Source)) {
                result.AddRange(modules.Where(Filter));
            }

            if (moduleTypeFilter.HasFlag(ModuleTypeFilter.Protected)) {
                // Adds the ApiModule of every protected module, including those whose
                // implementation failed to load, unlike the runtime list and the default
                // GetProtectedModules.
                result.AddRange(protectedModules.Select(m => m.ApiModule).Where(Filter));
            }

            return result;
        }

        public IEnumerable<IProtectedModule> GetProtectedModules(bool includeFailedModules = false)
        {
            // By default this skips modules whose implementation failed. Both branches return a
            // new list, so callers may change the project while iterating over it.
            if (!includeFailedModules) {
                return protectedModules.Where(pm => pm.ImplementationModule.Successful).ToList();
            }

            return protectedModules.ToList();
        }

        IProject IHasContext.GetProject()
        {
            return this;
        }

        public IProjectSecurity Security
        {
            get
            {
                // Goes through the explicit IProjectInternal member, so both properties find the
                // same security document with First(), which throws if none exists.
                return ((IProjectInternal) this).SecurityInternal;
            }
        }

        IProjectSecurityInternal IProjectInternal.SecurityInternal
        {
            get { return this.ProjectDocuments.OfType<IProjectSecurityInternal>().First(); }
        }

        /// <summary>
        /// Raises no event, and a module that is not in the list is ignored.
        /// </summary>
        public void DeleteProtectedModule(IProtectedModule protectedModule)
        {
            protectedModules.Remove(protectedModule);
        }

        public void AddProtectedModule(IProtectedModule protectedModule)
        {
            // The container is set before the module is added; duplicates are not checked, and
            // Check reports name clashes later.
            protectedModule.Container = this;
            protectedModules.Add(protectedModule);
        }

        public void UnsafeDeleteModule(IModule module)
        {
            // Only the System type is refused. No event is raised, so callers must raise
            // StructureChanged or a similar event themselves if the UI must update.
            if (module.Type == ModuleType.System) {
                throw new ArgumentException("This module cannot be deleted.");
            }

            modules.Remove(module);
        }

        public void UnsafeAddModule(IModule module)
        {
            // Accepts only Source modules and raises no ModuleAdded event; AddModule wraps this
            // call and raises it.
            if (module.Type != ModuleType.Source)
                throw new ArgumentException("This is not an app module.");

            module.Container = this;
            modules.Add(module);
        }

        public string GetUniqueModuleName(string prefix)
        {
            // The name must be unique across every module kind, including the system module and
            // the ApiModules of protected modules, and is checked against the collected usages.
            return CollectUsages().GetUniqueName(prefix, this.GetModules(ModuleTypeFilter.All).Select(m => m.Name), moduleName => new ModuleIdentifier(moduleName));
        }

        public Result ValidateModuleName(string name)
        {
            // Validates against the same name set as GetUniqueModuleName, so a name produced there
            // also passes this check.
            return IdentifierUtil.ValidateName<Module>(name, this.GetModules(ModuleTypeFilter.All).Select(m => m.Name), Module.NameConfig);
        }

        public void AddModule(IModule module)
        {
            // Throws before the event fires when the module is not a Source module, so handlers
            // see only modules that were actually added.
            UnsafeAddModule(module);

            var handler = this.ModuleAdded;
            if (handler != null) {
                handler(module);
            }
        }

        public void RaiseStructureChanged(IProgressInfo info = null)
        {
            // The progress message is reported before the handlers run; when info is null only the
            // event is raised.
            info?.ReportMessage("Processing app structure changes…");
            
            var handler = this.StructureChanged;
            if (handler != null) {
                handler();
            }
        }

        public void Check(IProblems problems)
        {
            // Compares user module names and protected ApiModule names ignoring case, and leaves
            // out the system module. Each duplicated name gives one CE0128 error located at every
            // module that has it; for example, "Sales" and "sales" give one error with two
            // locations.
            foreach (var (name, modulesWithName) in this.modules
                .Concat(this.protectedModules
                    .Select(m => m.ApiModule)).DuplicatesAsDictionary(m => m.Name, StringComparer.InvariantCultureIgnoreCase)) {
                problems.AddError(ProblemDescriptions.CE0128__DUPLICATE_MODULE_NAME(name)).AtLocations(modulesWithName.Select(m => new ProjectLocation(m)));
            }
        }
    }
}
