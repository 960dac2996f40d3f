/*
 * Supports named document types in the modeler UI and the Find tool's queries. For each document
 * type, a generic base class asks the user for a name through NameEditor, which shows a dialog
 * with optional checks. It then builds the document by reflection and also supplies that type's
 * explorer nodes and find-documents entries. ActiveProblemsManager keeps a lazily built index of
 * visible problems by document and by object. The index is rebuilt after background checks,
 * project open or close, and settings or suppression changes, and change notifications are raised
 * on the GUI thread. Factories create find queries that walk the project's modules and fill result
 * sets with one text per column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Background;
using Zenranix.Modeler.Core.Find;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.Search;
using Zenranix.Modeler.Core.UI.Form.Basic;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.View;
using Zenranix.Modeler.Core.View.Common;
using Zenranix.Modeler.Core.View.Find;
using Zenranix.Modeler.Core.View.ProjectExplorer;
using Zenranix.Modeler.Core.View.Search;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.DataContract;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Suppressions;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.Utility.Forms;

namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// Base for per-type views: TDocument fixes the document type, and everything derived from it
	/// (name, prefix, naming rules, find columns) is looked up through the registered document
	/// type.
	/// </summary>
	public abstract class NamedDocumentTypeView<TDocument> : INamedDocumentTypeView where TDocument : NamedDocument
	{
		protected readonly INameEditor NameEditor;

		public abstract INamedDocumentCategory Category { get; }

		protected NamedDocumentTypeView(INameEditor nameEditor)
		{
			this.NameEditor = nameEditor;
		}

		/// <summary>
		/// Resolved from the document type registry on every access rather than cached, keyed by
		/// TDocument.
		/// </summary>
		private static INamedDocumentType DocumentType
		{
			get
			{
				return ServiceLocator.ObsoleteResolve<DocumentTypeRegistry>().Get<TDocument>();
			}
		}

		public Type Type
		{
			get
			{
				return typeof(TDocument);
			}
		}

		public virtual LocalizableString Name
		{
			get
			{
				return DocumentType.Name;
			}
		}

		public virtual string NamePrefix
		{
			get
			{
				return DocumentType.DefaultNamePrefix;
			}
		}

		public virtual bool Visible
		{
			get
			{
				return true;
			}
		}

		public virtual float Weight
		{
			get
			{
				return 1f;
			}
		}

		public virtual bool EditNewDocument
		{
			get
			{
				return false;
			}
		}

		private LocalizableString LowerName
		{
			get
			{
				return Name.ToLower();
			}
		}

		private string LowerNamePlural
		{
			get
			{
				return this.LowerName.OriginalValue.Pluralize();
			}
		}

		/// <summary>
		/// Adapts the typed result for callers that only know the interface; a None from the typed
		/// overload stays None.
		/// </summary>
		Option<INamedDocument> INamedDocumentTypeView.CreateDocument(IFolder container, string suggestedName)
		{
			return OptionUtil.Select(this.CreateDocument(container, suggestedName), (TDocument v) => (INamedDocument)v);
		}

		/// <summary>
		/// Returns None when the user cancels the name dialog, so no document is constructed in
		/// that case.
		/// </summary>
		protected virtual Option<TDocument> CreateDocument(IFolder container, string suggestedName = null)
		{
			Option<string> name = this.AskUserForName(container, Localizations.I18n("Add {0}", this.Name.TitleCase()), suggestedName);
			if (!name.HasValue) {
				return Option.None;
			}
			// A constructor taking (FolderBase, string, bool) is preferred and is passed true;
			// only when it is absent does the two-argument (FolderBase, string) constructor get
			// invoked.
			ConstructorInfo constructor = this.Type.GetConstructor([typeof(FolderBase), typeof(string), typeof(bool)]);
			if (constructor != null) {
				return (TDocument)constructor.Invoke([container, name.Value, true]);
			}
			return (TDocument)TypeUtil.InvokeConstructor(this.Type, [typeof(FolderBase), typeof(string)], [container, name.Value]);
		}

		/// <summary>
		/// The suggestion is made unique before the dialog opens, and CheckNewName is supplied so
		/// each name the user types is checked against the target folder's module.
		/// </summary>
		protected Option<string> AskUserForName(IFolder container, LocalizableString dialogTitle, string suggestedName)
		{
			string suggestion = GetUniqueName(container, suggestedName);
			Result<string> result = this.NameEditor.EditName(dialogTitle, suggestion, false, (string name) => CheckNewName(container, name));
			if (!result.Successful)
			{
				return Option.None;
			}
			return Option.Some<string>(result.Value);
		}

		/// <summary>
		/// Delegates to the document type, passing this view's NamePrefix so subclasses that
		/// override the prefix also change generated names.
		/// </summary>
		public string GetUniqueName(IFolder container, string suggestedName = null)
		{
			return DocumentType.GetUniqueName(container, suggestedName, NamePrefix);
		}

		/// <summary>
		/// Checks the candidate against the naming configuration of this document type and the
		/// names already in scope in the folder's module; the identifier for each candidate is
		/// built through the document type for that module.
		/// </summary>
		protected bool CheckNewName(IFolder container, string newName)
		{
			IModule module = container.GetModule();
			return NameUtil.CheckNewName(module, DocumentType.NameConfig, module.GetNamesInScope(DocumentType), newName, (string name) => DocumentType.CreateIdentifier(module, name));
		}

		/// <summary>
		/// Default node passes true as the last argument; subclasses override to supply a different
		/// node.
		/// </summary>
		public virtual ProjectExplorerNode CreateDocumentNode(IExplorerOperations explorerOperations, IDynamicContextMenuProvider dynamicContextMenuProvider, INamedDocument doc, ProjectExplorerTreeInfo info)
		{
			return new NamedDocumentNode(explorerOperations, dynamicContextMenuProvider, doc, info, true);
		}

		/// <summary>
		/// The entry is labelled with the lower-cased, pluralized type name and carries the columns
		/// gathered by GetFindDocumentColumns.
		/// </summary>
		public virtual IFindDocumentsEntry GetFindDocumentsEntry()
		{
			return new TypedDocumentEntry<TDocument>((LocalizableString)this.LowerNamePlural, this.GetFindDocumentColumns());
		}

		/// <summary>
		/// Runs the overridable collector hook on a fresh collector, so each call yields a new
		/// column list.
		/// </summary>
		protected IEnumerable<FindDocumentColumn> GetFindDocumentColumns()
		{
			FindDocumentColumnCollector<TDocument> collector = new FindDocumentColumnCollector<TDocument>();
			this.CollectFindDocumentColumns(collector);
			return collector.Columns;
		}

		/// <summary>
		/// Default adds only a compacted documentation column; overrides that want to keep it
		/// should call the base method.
		/// </summary>
		protected virtual void CollectFindDocumentColumns(FindDocumentColumnCollector<TDocument> collector)
		{
			collector.Column((LocalizableString)"Documentation", (TDocument d) => d.Documentation.Compactify());
		}
	}

	[Service]
	public class NameEditor : INameEditor
	{
		private IDialogManager dialogManager;

		private IDialogs dialogs;

		private IProgressDialog progressDialog;

		public NameEditor(IDialogManager dialogManager, IDialogs dialogs, IProgressDialog progressDialog)
		{
			this.dialogManager = dialogManager;
			this.dialogs = dialogs;
			this.progressDialog = progressDialog;
		}

		/// <summary>
		/// The check and validate callbacks are attached only when supplied; the result is a
		/// success carrying the chosen name only when the dialog manager reports the dialog as
		/// accepted, otherwise a failure with a fixed message.
		/// </summary>
		public Result<string> EditName(LocalizableString formTitle, string initialName, bool usePasswordChar = false, Func<string, bool> checkNameFunc = null, Func<string, Result> validateNameFunc = null)
		{
			NameEditorForm nameEditorForm = new NameEditorForm(this.dialogs, this.progressDialog, formTitle, initialName) {
				UsePasswordChar = usePasswordChar
			};
			if (checkNameFunc != null)
			{
				// CheckName and ValidateName return the form, so the variable is reassigned to
				// keep the configured instance.
				nameEditorForm = nameEditorForm.CheckName(checkNameFunc);
			}
			if (validateNameFunc != null)
			{
				nameEditorForm = nameEditorForm.ValidateName(validateNameFunc);
			}
			if (this.dialogManager.ShowEtoDialog(nameEditorForm))
			{
				return Result.Success<string>(nameEditorForm.SelectedName);
			}
			return Result.Failure<string>(Localizations.NotI18n("Failed to edit name."), Array.Empty<object>());
		}
	}

	/// <summary>
	/// Keeps an index of the problems that should be highlighted, filtered by the user's severity
	/// settings and suppression rules.
	/// </summary>
	[Service]
	internal class ActiveProblemsManager : IActiveProblemsManager
	{
		private readonly IBackgroundChecker backgroundChecker;

		private readonly IProjectManager projectManager;

		private readonly IProjectUserSettingsManager projectUserSettingsManager;

		private readonly IGuiThreadExecutor guiThreadExecutor;

		private readonly ModelerSettings modelerSettings;

		/// <summary>
		/// Replaced, not mutated, on each update; the index is only built when something next reads
		/// Value.
		/// </summary>
		private Lazy<ActiveProblems> activeProblems;

		public ActiveProblemsManager(IBackgroundChecker backgroundChecker, IProjectManager projectManager, IProjectUserSettingsManager projectUserSettingsManager, IModelerSettingsManager modelerSettingsManager, IGuiThreadExecutor guiThreadExecutor, ISuppressionRulesManager suppressionRulesManager)
		{
			this.backgroundChecker = backgroundChecker;
			this.projectManager = projectManager;
			this.projectUserSettingsManager = projectUserSettingsManager;
			this.guiThreadExecutor = guiThreadExecutor;
			this.modelerSettings = modelerSettingsManager.Settings;
			this.activeProblems = new Lazy<ActiveProblems>(new Func<ActiveProblems>(this.CreateActiveProblems));
			// The five sources below all funnel into UpdateActiveProblems, so any of them
			// invalidates the index and notifies listeners.
			backgroundChecker.CheckStopped += new Action(this.UpdateActiveProblems);
			projectManager.ProjectOpened += delegate(IProject _, bool _)
			{
				this.UpdateActiveProblems();
			};
			projectManager.ProjectClosed += delegate(IProject _, bool _)
			{
				this.UpdateActiveProblems();
			};
			modelerSettings.ErrorViewSettingsChanged += delegate()
			{
				this.UpdateActiveProblems();
			};
			suppressionRulesManager.SuppressionRulesChanged += delegate()
			{
				this.UpdateActiveProblems();
			};
		}

		/// <summary>
		/// An object with no entry yields an empty array rather than null, so callers can enumerate
		/// the result directly.
		/// </summary>
		private IEnumerable<IProblemInfo> GetActiveProblemsFor(IDocumentObject obj)
		{
			IReadOnlyDictionary<IDocumentObject, IList<IProblemInfo>> problemsByObject = this.activeProblems.Value.problemsByObject;
			if (!problemsByObject.ContainsKey(obj))
			{
				IList<IProblemInfo> list = new IProblemInfo[0];
				return list;
			}
			return problemsByObject[obj];
		}

		/// <summary>
		/// Same lookup as for objects but keyed by document; documents without problems give an
		/// empty sequence.
		/// </summary>
		public IEnumerable<IProblemInfo> GetActiveProblemsForDocument(IDocument document)
		{
			IReadOnlyDictionary<IDocument, IList<IProblemInfo>> problemsByDocument = this.activeProblems.Value.problemsByDocument;
			if (!problemsByDocument.ContainsKey(document))
			{
				IList<IProblemInfo> list = new IProblemInfo[0];
				return list;
			}
			return problemsByDocument[document];
		}

		/// <summary>
		/// Counts the object's problems of one severity, e.g. an object with two errors and one
		/// warning gives 2 for Error and 0 for Deprecation.
		/// </summary>
		public int GetActiveProblemCount(IDocumentObject obj, ProblemSeverity severity)
		{
			return this.GetActiveProblemsFor(obj).Count((IProblemInfo p) => p.Severity == severity);
		}

		public event Action ActiveProblemsChanged;

		/// <summary>
		/// Raises ShowProblemsRequested only when a handler is attached; with no subscribers the
		/// call does nothing.
		/// </summary>
		public void GoToProblemsFor(IDocumentObject obj)
		{
			if (ShowProblemsRequested != null)
			{
				ShowProblemsRequested(obj);
			}
		}

		public event Action<IDocumentObject> ShowProblemsRequested;

		/// <summary>
		/// Swapping in a new Lazy defers the rebuild until the next query; the change event is
		/// posted asynchronously to the GUI thread so handlers run there.
		/// </summary>
		private void UpdateActiveProblems()
		{
			this.activeProblems = new Lazy<ActiveProblems>(new Func<ActiveProblems>(this.CreateActiveProblems));
			this.guiThreadExecutor.ExecuteAsync(delegate()
			{
				this.ActiveProblemsChanged?.Invoke();
			});
		}

		/// <summary>
		/// With no open project or no problem set from the background checker, both maps come back
		/// empty.
		/// </summary>
		private ActiveProblems CreateActiveProblems()
		{
			Dictionary<IDocumentObject, IList<IProblemInfo>> problemsByObject = new Dictionary<IDocumentObject, IList<IProblemInfo>>();
			Dictionary<IDocument, IList<IProblemInfo>> problemsByDocument = new Dictionary<IDocument, IList<IProblemInfo>>();
			IProject project = this.projectManager.Project;
			IEnumerable<Problem> problems = this.backgroundChecker.Problems?.GetAllProblems();
			if (project == null || problems == null) return new ActiveProblems(problemsByObject, problemsByDocument);
			// Materialized as a set because it is probed once per problem in the filter below.
			HashSet<ProblemSeverity> activeSeverities = this.GetActiveProblemSeverities().ToSet();
			SuppressionChecker suppressionChecker = new SuppressionChecker(this.projectUserSettingsManager.GetPart<SuppressionRules>(project));
			// A problem is dropped if its severity is not shown or if it is suppressed as a whole;
			// otherwise individual locations can still be suppressed.
			problems.Where((Problem p) => activeSeverities.Contains(p.Severity)).Where((Problem p) => !suppressionChecker.IsSuppressed(p)).ForEach(delegate(Problem p)
			{
				// Only document locations are indexed; locations of any other kind never appear in
				// either map.
				DocumentLocation[] items = p.Locations.OfType<DocumentLocation>().Where((DocumentLocation d) => !suppressionChecker.IsSuppressedForLocation(p, d)).ToArray();
				// Distinct keeps one entry per document: a problem located at objects X and Y,
				// both in document A, is added once to A but once each to X and Y.
				items.Select((DocumentLocation l) => l.Document).Distinct().ForEach(delegate(IDocument doc)
				{
					problemsByDocument.GetOrCreate(doc, () => new List<IProblemInfo>()).Add(p);
				});
				items.Select((DocumentLocation l) => l.Object).Distinct().ForEach(delegate(IDocumentObject obj)
				{
					problemsByObject.GetOrCreate(obj, () => new List<IProblemInfo>()).Add(p);
				});
			});
			return new ActiveProblems(problemsByObject, problemsByDocument);
		}

		/// <summary>
		/// The master highlight setting comes first: when it is off nothing is yielded, so every
		/// problem is filtered out and both maps stay empty.
		/// </summary>
		private IEnumerable<ProblemSeverity> GetActiveProblemSeverities()
		{
			if (!this.modelerSettings.ShowProblemHighlightsInEditor)
			{
				yield break;
			}
			if (this.modelerSettings.ShowErrors)
			{
				yield return ProblemSeverity.Error;
			}
			if (this.modelerSettings.ShowWarnings)
			{
				yield return ProblemSeverity.Warning;
			}
			if (this.modelerSettings.ShowDeprecations)
			{
				yield return ProblemSeverity.Deprecation;
			}
			yield break;
		}
		
		/// <summary>
		/// Pairs the two maps built together in one pass, so both always come from the same
		/// snapshot of problems and settings.
		/// </summary>
		private class ActiveProblems
		{
			public readonly IReadOnlyDictionary<IDocumentObject, IList<IProblemInfo>> problemsByObject;

			public readonly IReadOnlyDictionary<IDocument, IList<IProblemInfo>> problemsByDocument;

			public ActiveProblems(IReadOnlyDictionary<IDocumentObject, IList<IProblemInfo>> problemsByObject, IReadOnlyDictionary<IDocument, IList<IProblemInfo>> problemsByDocument)
			{
				this.problemsByObject = problemsByObject;
				this.problemsByDocument = problemsByDocument;
			}
		}
	}

	/// <summary>
	/// Entry that matches every document and shows one documentation column, read by casting each
	/// document to IDocumentedObject.
	/// </summary>
	public class AllDocumentsEntry : IFindDocumentsEntry
	{
		public LocalizableString Name
		{
			get
			{
				return (LocalizableString)"all documents";
			}
		}

		public IEnumerable<FindDocumentColumn> Columns
		{
			get
			{
				yield return new FindDocumentColumn {
					Name = (LocalizableString)"Documentation",
					GetValue = (IDocument d) => ((IDocumentedObject)d).Documentation.Compactify()
				};
				yield break;
			}
		}

		public bool Match(IDocument document)
		{
			return true;
		}
	}

	/// <summary>
	/// Builds the column list for a typed find entry; calls chain because Column returns the
	/// collector.
	/// </summary>
	public class FindDocumentColumnCollector<T> where T : IDocument
	{
		/// <summary>
		/// Wraps the typed getter in an IDocument getter that casts to T, so it relies on the entry
		/// only passing documents of type T.
		/// </summary>
		public FindDocumentColumnCollector<T> Column(LocalizableString name, Func<T, string> getValue)
		{
			this.Columns.Add(new FindDocumentColumn {
				Name = name,
				GetValue = ((IDocument d) => getValue((T)(object)d))
			});
			return this;
		}

		public List<FindDocumentColumn> Columns { get; private set; } = new List<FindDocumentColumn>();
	}

	/// <summary>
	/// Receives every registered type view and hands them to each query it creates.
	/// </summary>
	[Service]
	public class FindDocumentsFactory : DefaultFindQueryFactory<FindDocuments>
	{
		private readonly IEnumerable<INamedDocumentTypeView> documentTypeViews;

		public FindDocumentsFactory(IEnumerable<INamedDocumentTypeView> documentTypeViews)
		{
			this.documentTypeViews = documentTypeViews;
		}

		public override string Name
		{
			get
			{
				return "documents";
			}
		}

		public override string Info
		{
			get
			{
				return "Searches for all documents or documents of a given type. In the latter case document-specific information is shown (e.g. values of constants).";
			}
		}

		public override FindDocuments CreateQuery(IProject project)
		{
			return new FindDocuments(project, this.documentTypeViews);
		}
	}
	
	public class FindDocuments : FindQueryBase
	{
		private readonly IProject project;

		private IFindDocumentsEntry _selectedEntry;

		/// <summary>
		/// Entries are built once per query object, on first use, and reused by the combo box and
		/// the queries.
		/// </summary>
		private readonly Lazy<IList<IFindDocumentsEntry>> cachedEntries;

		public FindDocuments([NotNull] IProject project, IEnumerable<INamedDocumentTypeView> documentTypeViews)
		{
			this.project = (project ?? throw new ArgumentNullException("project"));
			this.cachedEntries = new Lazy<IList<IFindDocumentsEntry>>(() => GetEntries(documentTypeViews).ToList());
		}

		/// <summary>
		/// The all-documents entry always comes first; visible type views follow, ordered by name.
		/// </summary>
		private static IEnumerable<IFindDocumentsEntry> GetEntries(IEnumerable<INamedDocumentTypeView> documentTypeViews)
		{
			yield return new AllDocumentsEntry();
			foreach (INamedDocumentTypeView documentTypeView in from p in documentTypeViews
				where p.Visible
				orderby p.Name
				select p)
			{
				yield return documentTypeView.GetFindDocumentsEntry();
			}
		}

		/// <summary>
		/// Falls back to the first entry, which is the all-documents entry, until the user picks
		/// one.
		/// </summary>
		private IFindDocumentsEntry SelectedEntry
		{
			get
			{
				return this._selectedEntry ?? this.Entries.FirstOrDefault<IFindDocumentsEntry>();
			}
			set
			{
				this._selectedEntry = value;
			}
		}

		private IEnumerable<IFindDocumentsEntry> Entries
		{
			get
			{
				return this.cachedEntries.Value;
			}
		}

		public override LocalizableString SearchText
		{
			get
			{
				return this.SelectedEntry.Name;
			}
		}

		/// <summary>
		/// Extra controls are added only when the entry selected at the time of this call
		/// implements the UI provider interface.
		/// </summary>
		public override void CollectControls(IGroup form)
		{
			form.AddComboBox((LocalizableString)"Document type", this.Entries, (IFindDocumentsEntry dt) => dt.Name.UpperCaseFirst()).Get(() => this.SelectedEntry).Set(delegate(IFindDocumentsEntry v)
			{
				this.SelectedEntry = v;
			});
			IFindDocumentsEntryUIProvider findDocumentsEntryUIProvider;
			if ((findDocumentsEntryUIProvider = (this.SelectedEntry as IFindDocumentsEntryUIProvider)) != null)
			{
				findDocumentsEntryUIProvider.CollectControls(form);
			}
		}

		/// <summary>
		/// Result headers come from the selected entry's columns. Each module's domain model is
		/// matched as a document too, before that module's documents.
		/// </summary>
		public override FindResultSet PerformQuery()
		{
			FindResultSet result = new FindResultSet((from c in this.SelectedEntry.Columns
				select c.Name).ToArray());
			foreach (IModule module in this.project.GetOrderedModules(ModuleTypeFilter.All, AppStoreModuleFilter.NoFilter))
			{
				this.MatchDocument(result, module.DomainModel);
				foreach (INamedDocument document in module.GetDocuments(true, false))
				{
					this.MatchDocument(result, document);
				}
			}
			return result;
		}

		/// <summary>
		/// One text is added per column in column order, so each row lines up with the headers
		/// built in PerformQuery.
		/// </summary>
		private void MatchDocument(FindResultSet result, IDocument document)
		{
			if (this.SelectedEntry.Match(document))
			{
				FindResult findResult = new FindResult(document);
				foreach (FindDocumentColumn findDocumentColumn in this.SelectedEntry.Columns)
				{
					findResult.WithText(findDocumentColumn.GetValue(document));
				}
				result.Add(findResult);
			}
		}
	}
	
	[Service]
	public class FindEventHandlersFactory : DefaultFindQueryFactory<FindEventHandlers>
	{
		public override string Name
		{
			get
			{
				return "event handlers";
			}
		}

		public override string Info
		{
			get
			{
				return "Searches for all events handlers of all entities.";
			}
		}

		public override FindEventHandlers CreateQuery(IProject project)
		{
			return new FindEventHandlers(project);
		}
	}
	
	public class FindEventHandlers : FindQueryBase
	{
		private readonly IProject project;

		public FindEventHandlers([NotNull] IProject project)
		{
			this.project = (project ?? throw new ArgumentNullException("project"));
		}

		public override LocalizableString SearchText
		{
			get
			{
				return (LocalizableString)"event handlers";
			}
		}

		/// <summary>
		/// One row per event handler across all modules, attached to the domain model that owns the
		/// entity; the microflow column is null when the handler has no microflow.
		/// </summary>
		public override FindResultSet PerformQuery()
		{
			FindResultSet result = new FindResultSet(new AdditionalColumn[]
			{
				(AdditionalColumn)"Entity",
				(AdditionalColumn)"Moment",
				(AdditionalColumn)"Event",
				(AdditionalColumn)"Microflow"
			});
			foreach (IModule module in this.project.GetOrderedModules(ModuleTypeFilter.All, AppStoreModuleFilter.NoFilter))
			{
				IDomainModel domainModel = module.DomainModel;
				foreach (IEntity entity in domainModel.Entities)
				{
					foreach (Zenranix.Modeler.DomainModels.EventHandler eventHandler in entity.EventHandlers)
					{
						result.Add(domainModel, eventHandler).WithText(entity.Name).WithText(eventHandler.Moment.GetCaption<ActionMoment>()).WithText(eventHandler.Event.GetCaption<EventType>()).WithText(eventHandler.MicroflowId?.Name);
					}
				}
			}
			return result;
		}
	}

	[Service]
	public class FindExcludedDocumentsFactory : DefaultFindQueryFactory<FindExcludedDocuments>
	{
		public override string Name
		{
			get
			{
				return "excluded documents";
			}
		}

		public override string Info
		{
			get
			{
				return "Searches for documents that are excluded from the project. Excluded documents are neither checked for errors nor deployed.";
			}
		}

		public override FindExcludedDocuments CreateQuery(IProject project)
		{
			return new FindExcludedDocuments(project);
		}
	}
	
	public class FindExcludedDocuments : FindQueryBase
	{
		private readonly IProject project;

		public FindExcludedDocuments([NotNull] IProject project)
		{
			this.project = (project ?? throw new ArgumentNullException("project"));
		}

		public override LocalizableString SearchText
		{
			get
			{
				return (LocalizableString)"excluded documents";
			}
		}

		/// <summary>
		/// Only custom modules are scanned, and the predicate accepts every document, so the
		/// Excluded flag alone decides which rows appear; rows have no extra columns.
		/// </summary>
		public override FindResultSet PerformQuery()
		{
			FindResultSet result = new FindResultSet(Array.Empty<AdditionalColumn>());
			foreach (IModule module in this.project.GetOrderedModules(ModuleTypeFilter.CustomModule, AppStoreModuleFilter.NoFilter))
			{
				foreach (INamedDocument namedDocument in module.GetDocuments((INamedDocument p) => true, true))
				{
					if (namedDocument.Excluded)
					{
						result.Add(namedDocument);
					}
				}
			}
			return result;
		}
	}

	/// <summary>
	/// Creates a specializations query for the given project.
	/// </summary>
	[Service]
	public class FindSpecializationsFactory : DefaultFindQueryFactory<FindSpecializations>
	{
		public override string Name
		{
			get
			{
				return "specializations";
			}
		}

		public override string Info
		{
			get
			{
				return "Searches for all specializations of the selected entity.";
			}
		}

		public override FindSpecializations CreateQuery(IProject project)
		{
			return new FindSpecializations(project);
		}
	}
}
