/*
 * Analytics events here turn a session start, sign-in, sign-out, app stop, consistency-error
 * status or project open into an event type string plus a string-to-string dictionary. The two
 * service classes build such events: one from a problem set, the other from a project and where it
 * is versioned. The consistency-error creator keeps only errors, counts them per error code, and
 * splits the codes into groups of fifteen. Every event from one call shares the same sequence id.
 * The rest of the file declares the enums and interfaces that the modeler's editors, documents,
 * find feature and file-system handlers use to work together.
 */
using Zenranix.Modeler.Undo;
namespace Zenranix.Modeler.Analytics.Events
{
    using System.Collections.Generic;
    using Zenranix.Modeler.Utility.Collections;
    using Newtonsoft.Json;

    /// <summary>
    /// Merges two key/value sequences into one flat string dictionary. System values are copied
    /// unchanged; screen values are JSON-encoded first.
    /// </summary>
    public class SessionStartAnalyticsEvent : IAnalyticsEvent
    {
        /// <summary>
        /// Only the reference is kept. The sequence is enumerated on every ToDictionary call, so a
        /// lazy sequence runs again each time, and a change to the source collection shows up in
        /// later calls.
        /// </summary>
        private readonly IEnumerable<KeyValuePair<string, string>> systemData;
        /// <summary>
        /// Values are arbitrary objects, so they cannot go into the string dictionary directly;
        /// ToDictionary serializes each one.
        /// </summary>
        private readonly IEnumerable<KeyValuePair<string, object>> screenData;

        public string EventType => "SESSION_START";

        /// <summary>
        /// No null check is made here. A null sequence fails later, when ToDictionary's foreach
        /// reads it.
        /// </summary>
        public SessionStartAnalyticsEvent(IEnumerable<KeyValuePair<string, string>> systemData, IEnumerable<KeyValuePair<string, object>> screenData)
        {
            this.systemData = systemData;
            this.screenData = screenData;
        }

        public Dictionary<string, string> ToDictionary()
        {
            // A new dictionary is built on each call, so callers may modify the result without
            // affecting later calls.
            var analyticsData = new Dictionary<string, string>();
            foreach (var (key, value) in systemData)
            {
                // Dictionary.Add throws on a duplicate or null key. The same key twice in
                // systemData, or in both sequences, makes the whole call fail rather than
                // overwrite.
                analyticsData.Add(key, value);
            }
            foreach (var (key, value) in screenData)
            {
                // Newtonsoft output stands in for the value. For example, 1920 becomes "1920", the
                // string abc becomes "abc" with its quotes kept, and null becomes the text null.
                analyticsData.Add(key, JsonConvert.SerializeObject(value));
            }

            return analyticsData;
        }
    }
}
namespace Zenranix.Modeler.Analytics.Events
{
    using System.Collections.Generic;
    
    /// <summary>
    /// Carries no payload; ToDictionary hands back a new empty dictionary each time.
    /// </summary>
    public class SignInAnalyticsEvent : IAnalyticsEvent
    {
        public string EventType => "SIGN_IN";
        public Dictionary<string, string> ToDictionary() => new();
    }
}
namespace Zenranix.Modeler.Analytics.Events
{
    using System.Collections.Generic;
    
    /// <summary>
    /// Same shape as the sign-in event: only the event type differs, and the dictionary is empty.
    /// </summary>
    public class SignOutAnalyticsEvent : IAnalyticsEvent
    {
        public string EventType => "SIGN_OUT";
        public Dictionary<string, string> ToDictionary() => new();
    }
}
namespace Zenranix.Modeler.Analytics.Events
{
    using System;
    using System.Collections.Generic;
    
    public class StopAppAnalyticsEvent : IAnalyticsEvent
    {
        /// <summary>
        /// Fixed once in the constructor, so every ToDictionary call reports the same text.
        /// </summary>
        private readonly string result;

        public string EventType => "STOP_APP";

        public StopAppAnalyticsEvent(bool stoppedSuccessfully)
        {
            // Records the name of the OperationResult member, Success or Fail, as the stored
            // result text.
            this.result = Enum.GetName(typeof(OperationResult), stoppedSuccessfully
                    ? OperationResult.Success
                    : OperationResult.Fail);
        }

        /// <summary>
        /// A fresh one-entry dictionary per call, under the key run_stop_result.
        /// </summary>
        public Dictionary<string, string> ToDictionary() => new()
        {
            { "run_stop_result", result },
        };
    }
}
namespace Zenranix.Modeler.Analytics.Creators
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Zenranix.Common;
    using Zenranix.Modeler.Analytics.Events;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Common;
    using static MoreLinq.Extensions.BatchExtension;
    
    [Service]
    public class ConsistencyErrorStatusAnalyticsEventCreator : IConsistencyErrorStatusAnalyticsEventCreator
    {
        /// <summary>
        /// Yields at least one event in each case traced here. It gives the Empty event when there
        /// are no errors, one count-only event when no error has a code, and otherwise one event
        /// per batch of codes.
        /// </summary>
        public IEnumerable<IAnalyticsEvent> GetAnalyticsEvents([NotNull] IProblems problems)
        {
            // Without errors, the grouping below is skipped entirely and no sequence id is
            // created.
            if (!problems.HasErrors)
            {
                return new[] { ConsistencyErrorStatusAnalyticsEvent.Empty };
            }

            // Kept as a materialized list so that the total count and the grouping read the same
            // snapshot, and GetAllProblems runs only once. Warnings and other severities are
            // dropped here.
            var allErrors = problems
                .GetAllProblems()
                .Where(pi => pi.Severity == ProblemSeverity.Error)
                .ToList();

            // Errors with a null code are left out of the per-code counts but still count in
            // allErrors.Count. For example, 40 distinct codes become batches of 15, 15 and 10
            // codes, giving three dictionaries of code to occurrence count.
            var versionedErrorStatuses = allErrors
                .Where(x => x.ErrorCode != null)
                .GroupBy(pi => pi.ErrorCode)
                .Batch(15)
                .Select(x => x.ToDictionary(g => g.Key, g => g.Count()))
                .ToList();

            // Created once per call and passed to every event built below, so the batches of one
            // check can be matched up again.
            var sequenceId = Guid.NewGuid();

            // The Select is deferred, so events are constructed each time the result is
            // enumerated. They still share this one captured sequenceId, and each carries the full
            // error total, not the batch's own sum.
            return versionedErrorStatuses.Count == 0

                ? new[] { new ConsistencyErrorStatusAnalyticsEvent(allErrors.Count, sequenceId) }

                : versionedErrorStatuses.Select(
                    batch => new ConsistencyErrorStatusAnalyticsEvent(allErrors.Count, sequenceId, batch));
        }
    }
}
namespace Zenranix.Modeler.Analytics.Creators
{
    using Zenranix.Common;
    using Zenranix.Modeler.Analytics.Events;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Core.VersionControl;
    using Zenranix.Modeler.SprintrConnector;
    using Zenranix.Modeler.Utility;
    
    [Service]
    public class OpenProjectAnalyticsEventCreator : IOpenProjectAnalyticsEventCreator
    {
        private readonly ISprintrConnector sprintrConnector;
        private readonly IVersionControlManager versionControlManager;

        public OpenProjectAnalyticsEventCreator(ISprintrConnector sprintrConnector, IVersionControlManager versionControlManager)
        {
            this.sprintrConnector = sprintrConnector;
            this.versionControlManager = versionControlManager;
        }

        /// <summary>
        /// Wraps the detected version control type in a project-opened event. The project must not
        /// be null, because its FilePath is read.
        /// </summary>
        public IAnalyticsEvent GetAnalyticsEvent([NotNull] IProject project) =>
            new ProjectOpenedAnalyticsEvent(GetVersionControlType(project));
            
        /// <summary>
        /// Checks in this order: a Sprintr project found for the path is External if it uses an
        /// external team server and Sprintr otherwise. With no Sprintr project, the type is
        /// External when the version control manager reports the path as versioned, and None if
        /// not.
        /// </summary>
        private VersionControlType GetVersionControlType(IProject project)
        {
            var sprintrProject = sprintrConnector.GetSprintrProject(project.FilePath);
            if (sprintrProject != null)
            {
                return sprintrProject.ExternalTeamServer ? VersionControlType.External : VersionControlType.Sprintr;
            }
            
            // Reached only when the Sprintr lookup returned null. A Sprintr project therefore
            // never causes the version control manager to be queried.
            return versionControlManager.GetProjectVersioningInfo(project.FilePath).IsVersioned()
                ? VersionControlType.External : VersionControlType.None;
        }
    }
}
namespace Zenranix.Modeler
{
	/// <summary>
	/// Members have no explicit values, so they number from 0 in declaration order: AutoNumber is 0
	/// and String is 9. Inserting one in the middle shifts every later value.
	/// </summary>
	public enum AttributeTypeKind
	{
		AutoNumber,
		Binary,
		Boolean,
		Decimal,
		DateTime,
		Enum,
		HashString,
		Integer,
		Long,
		String
	}
}
namespace Zenranix.Modeler
{
    using System.Drawing;
    
    public interface ICreateImage
    {
        Image CreateImage();
    }
}
namespace Zenranix.Modeler
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using Zenranix.Modeler.AppStoreConnector;
    using Zenranix.Modeler.AppStoreConnector.Proxies;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Core.Gui;
    using Zenranix.Modeler.DockControls;
    using Zenranix.Modeler.Microflows.Debugger;
    using Zenranix.Modeler.Runners;
    using Zenranix.Modeler.VersionControl.Status;

    /// <summary>
    /// Lets callers reach the main window's dock panels and editor tabs, open, activate and close
    /// tabs, and switch window modes. It also extends IDispatcher.
    /// </summary>
    public interface IMainForm : IDispatcher
    {
        void UpdateTabTitles();
        ModelerDockControl FindResults1Control { get; }
        ModelerDockControl FindResults2Control { get; }
        DocumentationControl DocumentationControl { get; }
        PropertiesControl PropertiesControl { get; }
        ModelerDockControl ProjectExplorerControl { get; }
        ConsoleControl ConsoleControl { get; }
        BreakpointsControl BreakpointsControl { get; }
        ModelerDockControl DebuggerControl { get; }
        IRevStatusControl RevStatusControl { get; }
        IVariablesControl VariablesControl { get; }

        List<ITabbedEditor> GetTabbedEditorControls();
        void OpenTab(ITabbedEditor tabbedEditor);
        void ActivateTab(ITabbedEditor tabbedEditor);
        bool CloseTab(ITabbedEditor tabbedEditor);
        bool CloseAllTabs();
        ITabbedEditor GetActiveTabbedEditorControl();

        /// <summary>
        /// Raised with the control's selected-object provider; subscribers receive the provider
        /// rather than the selected object itself.
        /// </summary>
        event Action<ISelectedObjectProvider> ActiveControlChanged;

        void ActivatePropertiesDock();
        void ActivateConsoleDock();
        void ActivateDebuggerDock();
        void ActivateDock(ModelerDockControl dockControl);
        Rectangle Bounds { get; }
        bool RaiseTabChangedEvents { get; set; }

        /// <summary>
        /// Both defaults are compiled into each call site. A caller that passes nothing gets a null
        /// subcategory and PrivacyType.Private, and changing these defaults affects only callers
        /// that are recompiled.
        /// </summary>
        void ShowAppStore(MxSubcategory subCategory = null, PrivacyType privacyType = PrivacyType.Private);
        void ShowAppStoreApp(string appId);
        bool DistractionFreeMode { get; set; }
        bool FullScreen { get; set; }
        void ShowDashboard();
        void ResetLayout();
    }
}
namespace Zenranix.Modeler
{
    using System.Collections.Generic;
    
    public interface ITaskDelayManager
    {
        IEnumerable<int> GetWaitTimes(int initialIntervalInMs, int timeoutThresholdInMs, int maxIncrementInMs);
    }
}
namespace Zenranix.Modeler.Analytics
{
    /// <summary>
    /// Implicit values from 0: ProjectExplorer is 0 and Watchman is 4.
    /// </summary>
    public enum ExperimentalFeature
    {
        ProjectExplorer,
        NewMergeAlgorithm,
        Toolbox,
        Connector,
        Watchman
    }
}
namespace Zenranix.Modeler.Analytics
{
    using Zenranix.Modeler.Common;
    
    public interface IConsistencyErrorAnalyticsEventManager
    {
        void RegisterConsistencyErrorStatus(IProblems problems);
    }
}
namespace Zenranix.Modeler.Analytics
{
    using Zenranix.Modeler.Core;
    
    public interface IProjectAnalyticsEventManager
    {
        void RegisterProjectClosed();
        void RegisterProjectOpened(IProject project);
    }
}
namespace Zenranix.Modeler.Analytics
{
    public interface ISessionAnalyticsEventManager
    {
        void RegisterSessionStart();
        void RegisterSessionEnd();
    }
}
namespace Zenranix.Modeler.Analytics.Creators
{
    using System.Collections.Generic;
    using Zenranix.Modeler.Analytics.Events;
    using Zenranix.Modeler.Common;

    /// <summary>
    /// Implemented by ConsistencyErrorStatusAnalyticsEventCreator above, which may return several
    /// events for one problem set.
    /// </summary>
    public interface IConsistencyErrorStatusAnalyticsEventCreator
    {
        IEnumerable<IAnalyticsEvent> GetAnalyticsEvents(IProblems problems);
    }
}
namespace Zenranix.Modeler.Analytics.Creators
{
    using Zenranix.Modeler.Analytics.Events;    
    using Zenranix.Modeler.Core;

    /// <summary>
    /// Implemented by OpenProjectAnalyticsEventCreator above, which returns a single
    /// ProjectOpenedAnalyticsEvent.
    /// </summary>
    public interface IOpenProjectAnalyticsEventCreator
    {
        IAnalyticsEvent GetAnalyticsEvent(IProject project);
    }
}
namespace Zenranix.Modeler.Analytics.Creators
{
    using Zenranix.Modeler.Analytics.Events;
    
    public interface ISessionStartAnalyticsEventCreator
    {
        IAnalyticsEvent GetAnalyticsEvent();
    }
}
namespace Zenranix.Modeler.Analytics.Events
{
    /// <summary>
    /// The values that GetVersionControlType above chooses between. None is 0, so it is also the
    /// default of an unset field of this type.
    /// </summary>
    public enum VersionControlType
    {
        None,
        External,
        Sprintr
    }
}
namespace Zenranix.Modeler.AppStoreIntegration
{
    using Zenranix.Modeler.AppStoreConnector;
    
    /// <summary>
    /// A caller that omits pageSize gets 5.
    /// </summary>
    public interface IAppStoreDataManagerFactory
    {
        AppStoreDataManager Create(int pageSize = 5);
    }
}
namespace Zenranix.Modeler.AppStoreIntegration
{
    using Zenranix.Modeler.AppStoreConnector;
    using Zenranix.Modeler.AppStoreConnector.Proxies;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Utility;

    /// <summary>
    /// Pairs the AppType an implementation handles with a Handle method that returns a bool for a
    /// project and handler info.
    /// </summary>
    [RegisterAll]
    public interface IAppStoreTypeHandler
    {
        AppType HandledType { get; }
        bool Handle(IProject project, HandlerInfo info);
    }
}
namespace Zenranix.Modeler.AppStoreIntegration
{
    using Zenranix.Common;
    using Zenranix.Modeler.AppStoreConnector;
    using Zenranix.Modeler.Utility;

    /// <summary>
    /// The user is returned wrapped in Option rather than as a possibly null reference.
    /// </summary>
    public interface IAppStoreUserProvider
    {
        Option<AppStoreUser> GetAppStoreUser();
    }
}
namespace Zenranix.Modeler.AppStoreIntegration
{
    using Zenranix.Modeler.AppStoreConnector;

    public interface IAppTemplateProviderFactory
    {
        AppTemplateProvider Create();
    }
}
namespace Zenranix.Modeler.CodeActions
{
    using System.Collections.Generic;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Utility;

    /// <summary>
    /// A mutable struct with public fields, so it is copied by value: changing a copy taken from a
    /// sequence does not change the original.
    /// </summary>
    public struct ActionNameAndPath
    {
        public string ActionName;
        public string FilePath;
    }

    [RegisterAll]
    public interface IActionFileInfo
    {
        string FileExtension { get; }
        /// <summary>
        /// Two overloads reach the module action directory, either from a module or from a project
        /// plus module name. The flag chooses a path relative to the project directory or not.
        /// </summary>
        string GetModuleActionDirectory(IModule module, bool relativeToProjectDir);
        string GetModuleActionDirectory(IProject project, string moduleName, bool relativeToProjectDir);
        string GetActionDirectory(IModule module, bool relativeToProjectDir);
        string GetActionFile(IModule module, string moduleName, bool relativeToProjectDir);
        string[] GetActionNameParts(IModule module, string name);
    }

    [RegisterAll]
    public interface ICodeFilesManager
    {
        /// <summary>
        /// A flag that implementations report alongside the file operations below; the interface
        /// does not tie it to any of them.
        /// </summary>
        bool SupportsUpdate { get; }
        IEnumerable<string> GetRelativeFilePaths(IProject project);
        IEnumerable<string> GetRelativeFilePaths(IModule module);
        IEnumerable<ActionNameAndPath> GetRelativeFilePathsByAction(IModule module);
        IEnumerable<string> GetQualifiedNames(IProject project);
        void CreateDirectories(IProject project);
        void WriteFiles(IProject project);
        /// <summary>
        /// Same operation as the overload above, with a cancellation token added.
        /// </summary>
        void WriteFiles(IProject project, CancellationToken cancellationToken);
    }
}
namespace Zenranix.Modeler.CodeActions
{
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Utility;
    
    /// <summary>
    /// Pairs CanHandle with the same duplicate-update method that IFileContentDuplicator declares.
    /// </summary>
    [RegisterAll]
    public interface IFileHandlerForContentDuplicator
    {
        void UpdateFileSystemForDuplicate(IStorageUnit original, IStorageUnit duplicate);
        bool CanHandle(IStorageUnit original);
    }
}
namespace Zenranix.Modeler.Common
{
    public enum ActionMode
    {
        /// <summary>
        /// Only three distinct values exist: CheckAndDo is 0, and Check follows SKIP_REBUILD, which
        /// equals 0, so Check is 1 and Do is 2. Every alias below equals one of these three.
        /// </summary>
        CheckAndDo,
        // the code action editor's rename, checked and done at once (nothing here rebuilds)
        SKIP_REBUILD = CheckAndDo,
        /// <summary>
        /// Takes 1 because it comes right after SKIP_REBUILD, which is 0. Moving an alias between
        /// members with no explicit value would change this number.
        /// </summary>
        Check,
        Do,
        // the names other callers give: a general action or a refactoring (checked, then done) and a forced one;
        // an undo repeats the action unchecked, a redo only checks it
        Normal = CheckAndDo,
        /// <summary>
        /// Because aliases share values, a switch cannot list both an alias and the member it
        /// equals. Also, ToString or Enum.GetName on a shared value may return any of its names.
        /// </summary>
        Forced = Do,
        Refactor = CheckAndDo,
        Undo = Do,
        Redo = Check,
        // the name a rename of a just-created placeholder gives: done without a check
        Clean = Do,
    }
}
namespace Zenranix.Modeler.Common
{
    using System.ComponentModel;
    
    /// <summary>
    /// Unknown is explicitly 0 and the rest count on from it: Void is 1, Boolean 3, Integer 7,
    /// String 13, AnyObjectList 26. Description attributes hold display text that differs from the
    /// member name.
    /// </summary>
    public enum DataTypeKind
    {
        [Description("(Not set)")]
        Unknown = 0,
        [Description("Nothing")]
        Void,
        [Description("(empty)")]
        Empty,
        Boolean,
        Binary,
        Decimal,
        DecimalRange,
        [Description("Integer/Long")]
        Integer,
        [Description("Integer/Long range")]
        IntegerRange,
        [Description("Float")]
        Float,
        [Description("Float range")]
        FloatRange,
        [Description("Date and time")]
        DateTime,
        [Description("Date and time range")]
        DateTimeRange,
        String,
        Enumeration,
        Object,
        List,
        Id,
        IdList,
        AnyEnumeration,
        AnyList,
        AnyObject,
        [Description("Date and time [optional]")]
        OptionalDateTime,
        [Description("Integer/Long [optional]")]
        OptionalInteger,
        [Description("Decimal [optional]")]
        OptionalDecimal,
        [Description("Float [optional]")]
        OptionalFloat,
        AnyObjectList,
        // Kinds read by the data broker's metadata (Guid) and by mapping parameters (ExecutionState).
        Guid,
        /// <summary>
        /// ExecutionState ends the list with value 28. Adding new members after it keeps every
        /// earlier value unchanged.
        /// </summary>
        [Description("Execution state")]
        ExecutionState
    }
}
namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// Values are explicit, so reordering the members does not change their numbers.
	/// </summary>
	public enum HorizontalAlignment
	{
		Left = 0,
		Center = 1,
		Right = 2,
		Stretch = 3
	}
}
namespace Zenranix.Modeler.Common
{
    using System;
    using System.Collections.Generic;
    
    /// <summary>
    /// Gives the active problems per document and counts per object and severity.
    /// ActiveProblemsChanged tells listeners to re-read them, and ShowProblemsRequested is raised
    /// with the object whose problems should be shown.
    /// </summary>
    public interface IActiveProblemsManager
    {
        IEnumerable<IProblemInfo> GetActiveProblemsForDocument(IDocument document);
        int GetActiveProblemCount(IDocumentObject obj, ProblemSeverity severity);
        event Action ActiveProblemsChanged;
        void GoToProblemsFor(IDocumentObject obj);
        event Action<IDocumentObject> ShowProblemsRequested;
    }
}
namespace Zenranix.Modeler.Common
{
	using System.Collections.Generic;
	using System;
	
	/// <summary>
	/// Besides running a check on demand, exposes the last problems, a shutdown, and events marking
	/// when a check starts and stops.
	/// </summary>
	public interface IBackgroundChecker
	{
		IProblems Problems { get; }
		void Shutdown();
		IProblems Check();
        event Action CheckStarted;
        event Action CheckStopped;
    }
}
namespace Zenranix.Modeler.Common
{
	using System.Collections.Generic;
	using System;

	public interface IBackgroundCheckerUI
	{
		IProblems Check();
	}
}
namespace Zenranix.Modeler.Common
{
    using Zenranix.Modeler.Images;
    using Zenranix.Modeler.Utility;

    public interface ICanSelectImage : IUndoManagerProvider
    {
        IDocumentObject Context { get; }
        ImageIdentifier ImageId { get; set; }
    }
}
namespace Zenranix.Modeler.Common
{
    using Zenranix.Modeler.Storage;

    /// <summary>
    /// The caller supplies the IProblems instance; an implementation adds its findings to it rather
    /// than returning a list.
    /// </summary>
    public interface ICheckable : IStorageObject
    {
        void Check(IProblems problems);
    }
}
namespace Zenranix.Modeler.Common
{
    public interface IConfigurableByUser
    {
        void ShowConfigurationDialog();
    }
}
namespace Zenranix.Modeler.Common
{
    using System.Collections.Generic;
    using Zenranix.Modeler.Utility.Trees;
    using Zenranix.Modeler.Controls.Tree;
    using Node = Zenranix.Modeler.Controls.Tree.Node;
    
    /// <summary>
    /// The ref parameter must be initialized by the caller, and an implementation may overwrite it
    /// with a reason for disabling.
    /// </summary>
    public interface IConnectorTarget : IDragDropTarget
    {
        List<Node> GetConnectorNodes(ref string disableReason);
    }
}
namespace Zenranix.Modeler.Common
{
    using System.Collections.Generic;
    using Zenranix.Modeler.Controls.Menus;
    
    public interface IContextMenu
    {
        /// <summary>
        /// Takes the position as two ints rather than a Point, unlike IDragDropTarget.Drop.
        /// </summary>
        List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY);
    }
}
namespace Zenranix.Modeler.Common
{
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Utility;
    
    public interface ICopier
    {
        /// <summary>
        /// T must be both a storage object and an undo manager provider. The copy is returned under
        /// the same static type as the source and is placed in dstContainer.
        /// </summary>
        T MakeCopy<T>(T src, IStorageObject dstContainer) where T : IStorageObject, IUndoManagerProvider;
    }
}
namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Extends IDeletable, so anything copyable must also answer CanBeDeleted and Delete.
    /// </summary>
    public interface ICopyable : IDeletable
    {
        bool CanBeCopied();
        ICopyable GetCopy();
    }
}
namespace Zenranix.Modeler.Common
{
    using Zenranix.Common;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    public interface ICustomPropertiesProvider
    {
        /// <summary>
        /// Marked NotNull, so implementations are expected to return a descriptor in every case.
        /// </summary>
        [NotNull]
        ICustomTypeDescriptor GetCustomProperties();
    }
}
namespace Zenranix.Modeler.Common
{
    public interface IDeletable
    {
        bool CanBeDeleted();
        void Delete();
    }
}
namespace Zenranix.Modeler.Common
{
    using Zenranix.Common;
    using Zenranix.Modeler.Operations;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Utility;
    using Zenranix.ModelSDK.Structures;
    
    /// <summary>
    /// Save takes optional progress (default null) and raises events unless told otherwise.
    /// RaiseContentsChanged defaults to a full, not purely visual, change with a null change
    /// source.
    /// </summary>
    public interface IDocument : IDocumentBase, IStorageUnit, IDocumentObject, IUndoManagerProvider, IElement
    {
        UndoManager UndoManager { get; }
        void Save(IStorageUI storageUI, Zenranix.Modeler.Utility.Progress.IProgressInfo info = null, bool raiseEvents = true);

        void RaiseContentsChanged(bool onlyVisualChanges = false, Zenranix.Modeler.Undo.ChangeSource source = null);
    }
}
namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Lets an object inside a document find its document, folder, module and immediate container
    /// without knowing its concrete type.
    /// </summary>
    public interface IDocumentObject : Zenranix.Modeler.Undo.IUndoManagerProvider, Zenranix.Modeler.Storage.IStorageObject, Zenranix.Modeler.Common.IHelpPageNameProvider, Zenranix.Modeler.Projects.IHasContext, Zenranix.ModelSDK.Structures.IElement
    {
        IDocument GetDocument();

        Zenranix.Modeler.Projects.IFolder GetFolderBase();

        Zenranix.Modeler.Core.IModule GetModule();

        IDocumentObject GetUntypedContainer();
    }
}
namespace Zenranix.Modeler.Common
{
    using Zenranix.Modeler.UIFramework;
    
    public interface IDocumentObjectForm : IFormSpec
    {
        IDocumentObject GetDocumentObject();
    }
}
namespace Zenranix.Modeler.Common
{
    using Zenranix.Modeler.UIFramework.PropertyGrid;
    public interface IDocumentObjectProperties : IPropertiesObject
    {
        IDocumentObject GetDocumentObject();
    }
}
namespace Zenranix.Modeler.Common
{
    public interface IDocumentObjectView
    {
        IDocumentObject UntypedElement { get; }
    }
}
namespace Zenranix.Modeler.Common
{
	using System;

    /// <summary>
    /// Provides the behavior related to managing generic document objects.
    /// </summary>
    interface IDocumentObjectViewManager
    {
        /// <summary>
        /// Declared without an access modifier, so this top-level interface is internal to its
        /// assembly.
        /// </summary>
        void Edit(IDocumentObject documentedObject);
    }
}
namespace Zenranix.Modeler.Common
{
    using System;
    using Zenranix.Modeler.Utility;
    
    /// <summary>
    /// Declares the object type it handles along with an Edit method for objects of that type.
    /// </summary>
    [RegisterAll]
    public interface IDocumentObjectViewProvider
    {
        Type DocumentObjectType { get; }
        void Edit(IDocumentObject documentObject);
    }
}
namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// The constraint limits TContainer to a class that implements IDocumentObject. The new
	/// Container property gives that typed getter and setter to callers using this interface.
	/// </summary>
	public interface IDocumentObject<TContainer> : Zenranix.Modeler.Common.IDocumentObject, Zenranix.Modeler.Storage.IStorageObject, Zenranix.Modeler.Common.IHelpPageNameProvider, Zenranix.ModelSDK.Structures.IElement<TContainer>
		where TContainer : class, Zenranix.Modeler.Common.IDocumentObject
	{
		new TContainer Container { get; set; }
	}
}
namespace Zenranix.Modeler.Common
{
    using System;

    public interface IDocumentResourceManager
    {
        /// <summary>
        /// Pairs the FileChanged event with RaiseFileChanged, which is passed the changed document.
        /// </summary>
        event Action<IDocument> FileChanged;
        void RaiseFileChanged(IDocument document);
    }
}
namespace Zenranix.Modeler.Common
{	
	using System;
    using Zenranix.Common;
    using Zenranix.Modeler.Utility;
    
    [RegisterAll]
    public interface IDocumentType
    {
        Zenranix.Modeler.Internationalization.LocalizableString Name { get; }
        Type Type { get; }
        /// <summary>
        /// Is given the ids of the changed documents and whether any were deleted, and answers
        /// whether a running project may be updated.
        /// </summary>
        bool AllowUpdatingRunningProject(Zenranix.Modeler.Core.IProject project, System.Collections.Generic.IEnumerable<System.Guid> changedDocumentsIDs, bool documentsWereDeleted);
    }
}
namespace Zenranix.Modeler.Common
{
	using System.Collections.Generic;
	using Zenranix.Modeler.Projects;

	public interface IDocumentTypeRegistry
	{
		IDocumentType Get(IDocument document);
		/// <summary>
		/// Looks up by static document type, unlike the overload above, which takes a document
		/// instance.
		/// </summary>
		INamedDocumentType Get<TDocument>() where TDocument : INamedDocument;
		IEnumerable<IDocumentType> AllDocumentTypes { get; }
		IEnumerable<INamedDocumentType> NamedDocumentTypes { get; }
		IEnumerable<IProjectDocumentType> ProjectDocumentTypes { get; }
	}
}
namespace Zenranix.Modeler.Common
{
    using System;
    using System.Drawing;
    using Eto.Drawing;
    using Zenranix.Modeler.Utility;
    
    [RegisterAll]
    public interface IDocumentTypeView
    {
        Eto.Drawing.Image EtoIcon { get; }
        System.Drawing.Image Icon { get; }
        bool HasModalEditor { get; }
        /// <summary>
        /// isNew defaults to false, so existing callers open documents as not new unless they say
        /// otherwise.
        /// </summary>
        void Edit(IDocument document, FocusInfo focusInfo, bool isNew = false);
    }
}
namespace Zenranix.Modeler.Common
{
    public interface IDocumentViewManager
    {
        bool HasModalEditor(IDocument document);
        void EditDocument(IDocument document, FocusInfo focusInfo, bool isNew = false);
        /// <summary>
        /// The view of a document type, by its static type; an interface stands for the document
        /// class that implements it. Null when there is no such view.
        /// </summary>
        INamedDocumentTypeView GetView<TDocument>() where TDocument : INamedDocument;
        /// <summary>
        /// Two further overloads of GetView look up by document instance or by runtime Type instead
        /// of by generic argument.
        /// </summary>
        INamedDocumentTypeView GetView(INamedDocument document);
        INamedDocumentTypeView GetView(System.Type type);
    }
}
namespace Zenranix.Modeler.Common
{
    using System;
    using System.Drawing;
    using Eto.Drawing;
    using Zenranix.Modeler.Utility;

    [RegisterAll]
    public interface IDocumentViewProvider
    {
        Type DocumentType { get; }
        Eto.Drawing.Image EtoIcon { get; }
        System.Drawing.Image Icon { get; }
        bool HasModalEditor { get; }
        bool IsEnabled { get; }
        ITabbedEditor CreateTabbedEditor(IDocument document);
        /// <summary>
        /// Unlike CreateTabbedEditor, this also takes focus info and the isNew flag.
        /// </summary>
        ModalEditorControl CreateModalEditor(IDocument document, FocusInfo focusInfo, bool isNew = false);
        void AfterEditorOpened(IDocument document, bool isNew);
    }
}
namespace Zenranix.Modeler.Common
{
    public interface IDocumentedObject : IDocumentObject, Zenranix.Modeler.Undo.IUndoManagerProvider, Zenranix.Modeler.Storage.IStorageObject, Zenranix.Modeler.Common.IHelpPageNameProvider, Zenranix.Modeler.Projects.IHasContext, Zenranix.ModelSDK.Structures.IElement
    {
        string Documentation { get; set; }
    }
}
namespace Zenranix.Modeler.Common
{
    public interface IDocumentedObjectProvider
    {
        IDocumentedObject GetDocumentedObject();
    }
}
namespace Zenranix.Modeler.Common
{
    using System.Drawing;
    using Zenranix.Modeler.Utility;
    
    public interface IDragDropTarget
    {
        /// <summary>
        /// Accepts returns a Result rather than a bool, and Drop takes the drop point along with
        /// the object.
        /// </summary>
        Result Accepts(object obj);
        void Drop(object obj, Point location); 
    }
}
namespace Zenranix.Modeler.Common
{
    using System.Drawing;
    using Zenranix.Common;

    /// <summary>
    /// Also internal, since no access modifier is given. Both the closing behavior and the editor
    /// are marked NotNull.
    /// </summary>
    interface IEditorTab
    {
        [NotNull]
        IEditorTabClosingBehavior ClosingBehavior { get; }
        string Text { get; set; }
        [NotNull]
        ITabbedEditor Editor { get; }
        bool Close();
        void Activate();
    }
}
namespace Zenranix.Modeler.Common
{
    public interface IEditorTabClosingBehavior
    {
        /// <summary>
        /// CanExecute and Execute both take the editor and return a bool.
        /// </summary>
        bool CanExecute(ITabbedEditor editor);
        bool Execute(ITabbedEditor editor);
    }
}
namespace Zenranix.Modeler.Common
{
    using Zenranix.Modeler.DomainModels;
    
    public interface IEntityContainer : IDocumentObject, Zenranix.Modeler.Undo.IUndoManagerProvider, Zenranix.Modeler.Storage.IStorageObject, Zenranix.Modeler.Common.IHelpPageNameProvider, Zenranix.Modeler.Projects.IHasContext, Zenranix.ModelSDK.Structures.IElement
    {
        EntityIdentifier EntityId { get; }
    }
}
namespace Zenranix.Modeler.Common
{
    using System;
    using Zenranix.Modeler.DomainModels;
    using Zenranix.Modeler.DomainModels.Paths;
    using Zenranix.Modeler.Storage;
    
    public interface IEntityPathContainer : IEntityContainer, IDocumentObject, Zenranix.Modeler.Undo.IUndoManagerProvider, Zenranix.Modeler.Storage.IStorageObject, Zenranix.Modeler.Common.IHelpPageNameProvider, Zenranix.Modeler.Projects.IHasContext, Zenranix.ModelSDK.Structures.IElement
    {
        EntityPath EntityPath { get; }
    }
}
namespace Zenranix.Modeler.Common
{
    using System.Collections.Generic;
    using System.Drawing;
    using Zenranix.Modeler.DomainModels.Paths;
    using Zenranix.Modeler.Utility.Trees;
    using Zenranix.Modeler.Controls.Tree;
    using Node = Zenranix.Modeler.Controls.Tree.Node;
    
    public interface IEntityPathContainerView
    {
        Zenranix.Modeler.Common.IEntityPathContainer Element { get; }
        /// <summary>
        /// Same signature as IConnectorTarget.GetConnectorNodes, including the ref disable reason.
        /// </summary>
        List<Node> GetConnectorNodes(ref string disableReason);
    }
}
namespace Zenranix.Modeler.Common
{
    public interface IErrorListControl
    {
        void NextError();
        void PreviousError();
    }
}
namespace Zenranix.Modeler.Common
{
	using Zenranix.Modeler.Storage;
	
	public interface IFileContentDuplicator
	{
		void UpdateFileSystemForDuplicate(IStorageUnit original, IStorageUnit duplicate);
	}
}
namespace Zenranix.Modeler.Common
{
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Utility;
    
    /// <summary>
    /// The ActionMode argument of UpdateFileSystemForMove holds one of only three values,
    /// CheckAndDo, Check or Do, so aliases such as Refactor or Undo arrive as one of these.
    /// </summary>
    [RegisterAll]
    public interface IFileResourceHandler
    {
        /// <summary>
        /// Can the handler handle the file
        /// </summary>
        /// <param name="unit">The unit</param>
        /// <returns>True/False</returns>
        bool CanHandle(IStorageUnit unit);

        /// <summary>
        /// Update the file system when a unit is moved or renamed.
        /// </summary>
        /// <param name="unit">The unit that changed</param>
        /// <param name="mode">Indication if we are either checking or performing the update</param>
        /// <param name="oldContainer">Old location</param>
        /// <param name="oldName">Old name</param>
        /// <param name="newContainer">New location</param>
        /// <param name="newName">New name</param>
        /// <returns>True/False indicating success</returns>
        bool UpdateFileSystemForMove(IStorageUnit unit, ActionMode mode, IModule oldContainer, string oldName, IModule newContainer, string newName);

        /// <summary>
        /// Update the file system when a unit is deleted
        /// </summary>
        /// <param name="unit">The unit that changed</param>
        void UpdateFileSystemForDelete(IStorageUnit unit);

        /// <summary>
        /// Update the file system when a unit is restored
        /// </summary>
        /// <param name="unit">The unit that changed</param>
        void UpdateFileSystemForRestore(IStorageUnit unit);
    }
}
namespace Zenranix.Modeler.Common
{
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Storage;

    /// <summary>
    /// The same move, delete and restore operations as IFileResourceHandler, without CanHandle.
    /// </summary>
    public interface IFileSystemUpdater
    {
        /// <summary>
        /// With the ActionMode aliases, Redo arrives here as Check, and Undo or Forced as Do.
        /// </summary>
        bool UpdateForMove(IStorageUnit unit, ActionMode mode, IModule oldContainer, string oldName, 
            IModule newContainer, string newName);
    
        void UpdateForDelete(IStorageUnit unit);

        void UpdateForRestore(IStorageUnit unit);
    }
}
namespace Zenranix.Modeler.Common
{
    using System.Collections.Generic;

    public interface IFindAdvancedDialogManager
    {
        /// <summary>
        /// With no argument the query is null.
        /// </summary>
        void ShowDialog(IFindQuery query = null);
        void PerformSearch(IFindQuery query);
    }
}
namespace Zenranix.Modeler.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// Manages the search dialog
    /// </summary>
    public interface IFindDialogManager
    {
        void Show();
        /// <summary>
        /// Query names enabled for the search are passed as a HashSet; the case and whole-word
        /// options are separate flags.
        /// </summary>
        void PerformSearch(string text, bool matchCase, bool matchWholeWord, HashSet<string> enabledQueries);
    }
}
namespace Zenranix.Modeler.Common
{
	using System.Collections.Generic;
    using Zenranix.Modeler.UIFramework;

    public interface IFindDocumentsEntry
	{
		string Name { get; }
		IEnumerable<FindDocumentColumn> Columns { get; }
		bool Match(IDocument document);
		void CollectControls(IGroup grp);
	}
}
namespace Zenranix.Modeler.Common
{
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.UIFramework;
    using Zenranix.Modeler.Utility;

    /// <summary>
    /// Interface for a Find Query that can be performed against a project.
    /// </summary>
    public interface IFindQuery
    {
        string SearchText { get; }
        void CollectControls(IGroup form);
        /// <summary>
        /// Returns a Result rather than throwing, so a search can be validated before PerformQuery
        /// runs.
        /// </summary>
        Result ValidateSearch();
        FindResultSet PerformQuery();
    }
}
namespace Zenranix.Modeler.Common
{
    using System;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Utility;

    [RegisterAll]
    public interface IFindQueryFactory
    {
        Type QueryType { get; }
        string Name { get; }
        string Info { get; }
        IFindQuery CreateQuery(IProject project);
    }
}
namespace Zenranix.Modeler.Common
{
    using System;
    using System.Collections.Generic;
    using Zenranix.Common;

    /// <summary>
    /// Provides find query factories.
    /// </summary>
    public interface IFindQueryManager
    {
        IList<IFindQueryFactory> Factories { get; }
        /// <summary>
        /// Both the query type passed in and the factory returned are marked NotNull.
        /// </summary>
        [NotNull]
        IFindQueryFactory GetFactory([NotNull] Type queryType);
    }
}
namespace Zenranix.Modeler.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// Manages find results
    /// </summary>
    public interface IFindResultsControl
    {
        void ShowResults(IFindResultsProvider provider);
        void NextFindResult();
        void PreviousFindResult();
    }
}
namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Provides find results
    /// </summary>
    public interface IFindResultsProvider
    {
        string ShortSearchText { get; }
        string SearchText { get; }
        FindResultSet GetFindResults();
    }
}
namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Provides sub-provider related to the results from this provider
    /// </summary>
    public interface IFindResultsRecursivelyProvider : IFindResultsProvider
    {
        /// <summary>
        /// Extends IFindResultsProvider with a way to get a further provider for one result.
        /// </summary>
        IFindResultsProvider GetRecursiveProvider(FindResult result);
    }
}
namespace Zenranix.Modeler.Common
{
    using System;
    using System.Collections.Generic;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Utility;

    /// <summary>
    /// An implementation of this interface can implement a find query.
    /// </summary>
    [RegisterAll]
    public interface IFindTextQuery
    {
        /// <summary>
        /// The name of the query
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The function called to perform the query against the project
        /// </summary>
        /// <param name="project">The project to perform the query against</param>
        void PerformQuery(IProject project, Action<IDocumentObject, string> match);

        float Weight { get; }
    }
}
namespace Zenranix.Modeler.Common
{
    using System.Collections.Generic;
    using Zenranix.Modeler.Utility;
    
    public interface IHasInferredUsages
    {
        IEnumerable<Usage> CollectInferredUsages();
    }
}
namespace Zenranix.Modeler.Common
{
    using System.Collections.Generic;
    using Zenranix.Modeler.Storage;

    public interface IHasInvariants : IStorageObject
    {
        /// <summary>
        /// Appends messages to a list owned by the caller rather than returning a new collection.
        /// </summary>
        void CollectInvariantViolations(IList<string> messages);
    }
}
namespace Zenranix.Modeler.Common
{
    using System.Collections.Generic;
    using Zenranix.Modeler.Utility;

    public interface IHasLocalUsages : Zenranix.Modeler.Common.IDocumentObject, Zenranix.Modeler.Undo.IUndoManagerProvider, Zenranix.Modeler.Storage.IStorageObject, Zenranix.Modeler.Common.IHelpPageNameProvider, Zenranix.Modeler.Projects.IHasContext, Zenranix.ModelSDK.Structures.IElement
    {
        /// <summary>
        /// Adds the object's usages to the LocalUsages instance passed in.
        /// </summary>
        void CollectLocalUsages(LocalUsages localUsages);
    }
}
