/*
 * Provides the modeler's find framework: factories build query objects for a project, and a
 * manager looks a factory up by the exact query type it reports. A query can first add controls to
 * a form, whose bindings write the user's choices into the query's own fields; PerformQuery then
 * reads those fields and builds a FindResultSet. The result set holds column names and FindResult
 * rows, each with a document, an optional selectable element and values appended in column order.
 * FindText runs every registered text query in weight order, handing each a callback that adds
 * matching texts as rows. The other queries walk the modules of the AppStoreAndUser category and
 * add a row for each document or flow that passes their test.
 */
using System.Linq;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Common
{
    // Zenranix.Modeler.Common.DefaultFindQueryFactory`1
    public abstract class DefaultFindQueryFactory<TQuery> : IFindQueryFactory where TQuery : Zenranix.Modeler.Common.IFindQuery
    {
        protected DefaultFindQueryFactory() { }

        public abstract string Name { get; }
        public abstract string Info { get; }
        public abstract TQuery CreateQuery(Zenranix.Modeler.Core.IProject project);
        /// <summary>
        /// Reports TQuery so that FindQueryManager.GetFactory can pick this factory by comparing
        /// query types.
        /// </summary>
        System.Type Zenranix.Modeler.Common.IFindQueryFactory.QueryType => typeof(TQuery);
        /// <summary>
        /// The untyped interface call forwards to the typed abstract CreateQuery, so a subclass
        /// writes only the typed version.
        /// </summary>
        Zenranix.Modeler.Common.IFindQuery Zenranix.Modeler.Common.IFindQueryFactory.CreateQuery(Zenranix.Modeler.Core.IProject project) => CreateQuery(project);
    }

    // Zenranix.Modeler.Common.FindQueryBase
    public abstract class FindQueryBase : Zenranix.Modeler.Common.IFindQuery
    {
        protected FindQueryBase() { }

        public abstract string SearchText { get; }
        public abstract Zenranix.Modeler.Common.FindResultSet PerformQuery();
        /// <summary>
        /// Adds nothing by default, so a query without options leaves the form unchanged.
        /// </summary>
        public virtual void CollectControls(Zenranix.Modeler.UIFramework.IGroup form) { }
        /// <summary>
        /// By default every search is accepted; overrides can return a failed result for bad
        /// settings.
        /// </summary>
        public virtual Zenranix.Modeler.Utility.Result ValidateSearch() => Zenranix.Modeler.Utility.Result.Success();
    }

    // Zenranix.Modeler.Common.FindQueryManager
    [Zenranix.Modeler.Utility.Service]
    public class FindQueryManager : Zenranix.Modeler.Common.IFindQueryManager
    {
        // Fields
        private readonly System.Collections.Generic.IList<Zenranix.Modeler.Common.IFindQueryFactory> factories;

        // Methods
        public FindQueryManager([Zenranix.Common.NotNull] System.Collections.Generic.IEnumerable<Zenranix.Modeler.Common.IFindQueryFactory> factories)
        {
            // Checked before ToList so the exception names this parameter instead of the LINQ
            // argument.
            if (factories == null)
                throw new System.ArgumentNullException(nameof(factories));
            // Copies the sequence once, so the source is enumerated a single time and later
            // changes to it do not reach the manager; the Factories property in turn hands out a
            // fresh copy on each call.
            this.factories = factories.ToList();
        }

        public IFindQueryFactory GetFactory(System.Type queryType)
        {
            if (queryType == null)
                throw new System.ArgumentNullException(nameof(queryType));
            // Types are compared for exact equality, so a factory for a base or derived query type
            // is not found. If several factories report the same type, the first in registration
            // order wins.
            var factory = factories.FirstOrDefault(f => f.QueryType == queryType);
            // A missing factory is reported by an exception rather than by returning null, so
            // callers never get a null factory back.
            if (factory == null)
                throw new System.InvalidOperationException(string.Format("No factory found for query type '{0}'.", queryType.FullName));
            return factory;
        }


        // Properties
        public System.Collections.Generic.IList<Zenranix.Modeler.Common.IFindQueryFactory> Factories => factories.ToList();
    }

    // Zenranix.Modeler.Common.FindQueryResultsProvider
    public class FindQueryResultsProvider : Zenranix.Modeler.Common.IFindResultsProvider
    {
        // Fields
        private readonly Zenranix.Modeler.Common.IFindQuery query;

        // Methods
        public FindQueryResultsProvider(Zenranix.Modeler.Common.IFindQuery query)
        {
            this.query = query;
        }

        public Zenranix.Modeler.Common.FindResultSet GetFindResults()
        {
            // The resolve cache is switched on only while the query runs; it is dropped again
            // even when PerformQuery throws, so it never stays on after a search.
            return ResolveCache.Instance.WithCache(null, () => query.PerformQuery());
        }

        // Properties
        public string ShortSearchText => SearchText;
        /// <summary>
        /// Read from the query on every access, and ShortSearchText forwards here, so both reflect
        /// the query's current settings.
        /// </summary>
        public string SearchText => query.SearchText;
    }

    // Zenranix.Modeler.Common.FindResult
    public class FindResult
    {
        // Fields
        private readonly System.Collections.Generic.List<object> columnValues;

        // Methods
        public FindResult(Zenranix.Modeler.Common.IDocument document)
        {
            // Starts with no element and no values; the other constructor and the With methods
            // fill these in.
            Document = document;
            columnValues = new System.Collections.Generic.List<object>();
            Element = null;
        }

        /// <summary>
        /// Chains to the first constructor so the value list exists before the texts are appended.
        /// The texts become column values in argument order, for example (doc, obj, "Entity",
        /// "Order") gives ColumnValues ["Entity", "Order"].
        /// </summary>
        public FindResult(Zenranix.Modeler.Common.IDocument document, Zenranix.Modeler.Common.IDocumentObject element, params string[] texts) : this(document)
        {
            // Sets the element before any text is appended; FindResultSet.Add passes no texts, so
            // there the params array is empty.
            SetElement(element);
            foreach (string text in texts)
                WithText(text);
        }

        private void SetElement(Zenranix.Modeler.Common.IDocumentObject newElement)
        {
            // Element is still null here because SetElement is only called from the constructor,
            // which allows a single element per row.
            Zenranix.Modeler.Utility.Validate.Precondition(Element == null, "there can be only one element per result");
            // Stores the object returned by GetSelectableElement rather than the object passed in.
            Element = DocumentObjectUtil.GetSelectableElement(newElement);
        }

        /// <summary>
        /// Appends in order and returns the same row, so calls chain; values are paired with the
        /// result set's columns by position only.
        /// </summary>
        public Zenranix.Modeler.Common.FindResult WithNumber(int number)
        {
            columnValues.Add(number);
            return this;
        }

        /// <summary>
        /// Same as WithNumber but for text; nothing checks that the number of values matches the
        /// number of columns.
        /// </summary>
        public Zenranix.Modeler.Common.FindResult WithText(string text)
        {
            columnValues.Add(text);
            return this;
        }


        // Properties
        public Zenranix.Modeler.Common.IDocument Document { get; }
        public Zenranix.Modeler.Common.IDocumentObject Element { get; private set; }
        /// <summary>
        /// Hands out a read-only view, so rows can only be extended through WithNumber and
        /// WithText.
        /// </summary>
        public System.Collections.Generic.IReadOnlyList<object> ColumnValues => Zenranix.Modeler.Utility.EnumerableUtil.ReadOnly<object>(columnValues);
    }

    // Zenranix.Modeler.Common.FindResultSet
    public class FindResultSet
    {
        // Fields
        private readonly System.Collections.Generic.List<string> columns;

        // Methods
        public FindResultSet(params string[] columnNames)
        {
            // Results starts empty, and its public setter lets callers replace the whole list.
            Results = new System.Collections.Generic.List<Zenranix.Modeler.Common.FindResult>();
            // Copies the params array into a new list, so later changes to the caller's array do
            // not alter the headers.
            columns = new System.Collections.Generic.List<string>(columnNames);
        }

        /// <summary>
        /// Appends as given; nothing rejects null or repeated rows.
        /// </summary>
        public void Add(Zenranix.Modeler.Common.FindResult findResult)
        {
            Results.Add(findResult);
        }

        /// <summary>
        /// Adds the row before returning it, so values chained onto the returned object show up in
        /// the set.
        /// </summary>
        public Zenranix.Modeler.Common.FindResult Add(Zenranix.Modeler.Common.IDocument document)
        {
            var result = new Zenranix.Modeler.Common.FindResult(document);
            Results.Add(result);
            return result;
        }

        /// <summary>
        /// The row's element is taken from the selectable element of the passed object, as in
        /// FindResult.
        /// </summary>
        public Zenranix.Modeler.Common.FindResult Add(Zenranix.Modeler.Common.IDocument document, Zenranix.Modeler.Common.IDocumentObject element)
        {
            var result = new Zenranix.Modeler.Common.FindResult(document, element);
            Results.Add(result);
            return result;
        }


        // Properties
        public Zenranix.Modeler.Utility.ReadOnlyList<string> Columns => Zenranix.Modeler.Utility.EnumerableUtil.ReadOnly<string>(columns);
        public System.Collections.Generic.List<Zenranix.Modeler.Common.FindResult> Results { get; set; }
    }

    // Zenranix.Modeler.Common.FindText
    public class FindText
    {
        // Fields
        public System.Collections.Generic.HashSet<string> EnabledQueries = new System.Collections.Generic.HashSet<string>();

        // Methods
        public FindText()
        {
            // Defaults are cleared text, both options off.
            Text = "";
            MatchCase = false;
            MatchWholeWord = false;
            // Replaces the field initializer's empty set with the names of all registered queries,
            // so every query starts enabled; repeated names collapse to one entry.
            EnabledQueries = new System.Collections.Generic.HashSet<string>(FindTextQueryRegistry.Instance.Queries.Select(q => q.Name));
        }

        public void CollectControls(Zenranix.Modeler.UIFramework.IGroup group)
        {
            // The text box reads and writes Text through these lambdas, so PerformSearch sees what
            // the user typed.
            group.AddTextBox("Find what", null, true).Get(() => Text).Set(v => Text = v);

            var optionsGroup = group.AddGroupBox("Find options");
            optionsGroup.AddCheckBox("Match case").Get(() => MatchCase).Set(v => MatchCase = v);
            optionsGroup.AddCheckBox("Match whole word").Get(() => MatchWholeWord).Set(v => MatchWholeWord = v);

            var lookInGroup = group.AddGroupBox("Look in");
            foreach (Zenranix.Modeler.Common.IFindTextQuery query in FindTextQueryRegistry.Instance.Queries)
            {
                // Each checkbox captures its own local name, so toggling one box changes only that
                // query's entry.
                string queryName = query.Name;
                lookInGroup.AddCheckBox(queryName)
                    .Get(() => EnabledQueries.Contains(queryName))
                    .Set(v =>
                    {
                        // Checked adds the name and unchecked removes it; the set makes a repeated
                        // add harmless.
                        if (v)
                            EnabledQueries.Add(queryName);
                        else
                            EnabledQueries.Remove(queryName);
                    });
            }
        }

        public Zenranix.Modeler.Common.FindResultSet PerformSearch(Zenranix.Modeler.Core.IProject project)
        {
            // The two headers line up with the two texts Match passes to each FindResult.
            var resultSet = new Zenranix.Modeler.Common.FindResultSet("Element", "Text");
            var results = resultSet.Results;
            // The options are read once here, so the lowercase needle is computed once per search
            // instead of once per compared text.
            var criteria = new Criteria(Text, MatchCase, MatchWholeWord);
            // Each query calls this callback with an object and one of its texts; matches are
            // added straight to the result set's Results list.
            System.Action<Zenranix.Modeler.Common.IDocumentObject, string> match =
                (obj, text) => Match(results, obj.GetDocument(), obj, text, criteria);

            foreach (Zenranix.Modeler.Common.IFindTextQuery query in FindTextQueryRegistry.Instance.Queries)
            {
                // A null or empty set means no filter: if the user unchecks every box, Count is 0
                // and all queries run. Queries run in the registry's weight order.
                if (EnabledQueries == null || EnabledQueries.Count == 0 || EnabledQueries.Contains(query.Name))
                    query.PerformQuery(project, match);
            }
            return resultSet;
        }

        /// <summary>
        /// Decides for one text whether it matches the criteria and, if so, adds a row holding the
        /// object's type description and the text as found.
        /// </summary>
        private static void Match(System.Collections.Generic.ICollection<Zenranix.Modeler.Common.FindResult> results, Zenranix.Modeler.Common.IDocument document, Zenranix.Modeler.Common.IDocumentObject obj, string haystackOriginal, Criteria criteria)
        {
            string needle = criteria.Text;
            string haystack = haystackOriginal;
            // Without match case both sides are lowered with the invariant culture, and only the
            // copy being compared is lowered.
            if (!criteria.MatchCase)
            {
                haystack = haystack.ToLowerInvariant();
                needle = criteria.TextLower;
            }

            // Whole word here means the whole text equals the needle. For example, with needle
            // "order" and match case off, "Order" matches both ways, while "OrderLine" matches
            // only when whole word is off, through Contains.
            if (criteria.MatchWholeWord ? haystack == needle : haystack.Contains(needle))
            {
                // The row gets the original text, not the lowered copy, so the display keeps its
                // casing.
                results.Add(new Zenranix.Modeler.Common.FindResult(document, obj,
                    Zenranix.Modeler.Utility.Description.Type(DocumentObjectUtil.GetSelectableElement(obj), false),
                    haystackOriginal));
            }
        }


        // Properties
        public bool MatchCase { get; set; }
        public bool MatchWholeWord { get; set; }
        public string Text { get; set; }

        /// <summary>
        /// Fixed copy of the search options taken at the start of PerformSearch; its setters are
        /// private.
        /// </summary>
        private class Criteria
        {
            public Criteria(string text, bool matchCase, bool matchWholeWord)
            {
                Text = text;
                // Lowered once here so Match can reuse it for every text.
                TextLower = text.ToLowerInvariant();
                MatchCase = matchCase;
                MatchWholeWord = matchWholeWord;
            }

            public string Text { get; private set; }
            public string TextLower { get; private set; }
            public bool MatchCase { get; private set; }
            public bool MatchWholeWord { get; private set; }
        }
    }

    // Zenranix.Modeler.Common.FindTextQueryRegistry
    [Zenranix.Modeler.Utility.Service]
    public class FindTextQueryRegistry : Zenranix.Modeler.Plugins.PluginBase<Zenranix.Modeler.Common.FindTextQueryRegistry>
    {
        // Fields
        private readonly System.Collections.Generic.IEnumerable<Zenranix.Modeler.Common.IFindTextQuery> queries;

        // Methods
        public FindTextQueryRegistry(System.Collections.Generic.IEnumerable<Zenranix.Modeler.Common.IFindTextQuery> queries)
        {
            // The sequence is kept as given; Queries sorts it by Weight on every access, and
            // because OrderBy is stable, equal weights keep their injected order.
            this.queries = queries;
        }


        // Properties
        public System.Collections.Generic.IEnumerable<Zenranix.Modeler.Common.IFindTextQuery> Queries => queries.OrderBy(q => q.Weight);
    }

    // Zenranix.Modeler.Common.AllDocumentsEntry
    public class AllDocumentsEntry : Zenranix.Modeler.Common.IFindDocumentsEntry
    {
        // Methods
        public AllDocumentsEntry() { }

        /// <summary>
        /// Every document passes, so this entry lists all documents the query visits.
        /// </summary>
        public bool Match(Zenranix.Modeler.Common.IDocument document) => true;

        /// <summary>
        /// This entry has no settings of its own.
        /// </summary>
        public void CollectControls(Zenranix.Modeler.UIFramework.IGroup grp) { }


        // Properties
        public string Name => "all documents";

        /// <summary>
        /// The iterator builds a fresh column object each time the columns are enumerated.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Zenranix.Modeler.Common.FindDocumentColumn> Columns
        {
            get
            {
                // The value getter casts each document to IDocumentedObject, so it relies on every
                // visited document implementing that interface.
                yield return new Zenranix.Modeler.Common.FindDocumentColumn
                {
                    Name = "Documentation",
                    GetValue = d => Zenranix.Modeler.Utility.StringUtil.Compactify(((IDocumentedObject)d).Documentation)
                };
            }
        }
    }

    // Zenranix.Modeler.Common.FindDocumentColumn
    public class FindDocumentColumn
    {
        // Properties
        public System.Func<Zenranix.Modeler.Common.IDocument,string> GetValue { get; set; }
        /// <summary>
        /// Name is the header; GetValue gives the cell text for one document.
        /// </summary>
        public string Name { get; set; }
    }

    // Zenranix.Modeler.Common.FindDocumentColumnCollector`1
    public class FindDocumentColumnCollector<T> where T : Zenranix.Modeler.Common.IDocument
    {
        // Methods
        public FindDocumentColumnCollector()
        {
            // Columns fills up through Column calls; the list is then handed out as is.
            Columns = new System.Collections.Generic.List<Zenranix.Modeler.Common.FindDocumentColumn>();
        }

        public Zenranix.Modeler.Common.FindDocumentColumnCollector<T> Column(string name, System.Func<T,string> getValue)
        {
            // Wraps the typed getter in an untyped one; the cast to T throws when a document of
            // another type reaches it.
            Columns.Add(new Zenranix.Modeler.Common.FindDocumentColumn
            {
                Name = name,
                GetValue = d => getValue((T)(object)d)
            });
            // Returns the collector so several Column calls can chain.
            return this;
        }


        // Properties
        public System.Collections.Generic.List<Zenranix.Modeler.Common.FindDocumentColumn> Columns { get; private set; }
    }

    // Zenranix.Modeler.Common.FindDocumentsFactory
    [Zenranix.Modeler.Utility.Service]
    public class FindDocumentsFactory : Zenranix.Modeler.Common.DefaultFindQueryFactory<Zenranix.Modeler.Common.FindDocuments>
    {
        // Fields
        private readonly System.Collections.Generic.IEnumerable<Zenranix.Modeler.Common.INamedDocumentTypeView> documentTypeViews;

        // Methods
        public FindDocumentsFactory(System.Collections.Generic.IEnumerable<Zenranix.Modeler.Common.INamedDocumentTypeView> documentTypeViews)
        {
            // Kept and passed to each query this factory creates.
            this.documentTypeViews = documentTypeViews;
        }

        /// <summary>
        /// Each call builds a new query, so the selected entry is not shared between searches.
        /// </summary>
        public override Zenranix.Modeler.Common.FindDocuments CreateQuery(Zenranix.Modeler.Core.IProject project) => new Zenranix.Modeler.Common.FindDocuments(project, documentTypeViews);


        // Properties
        public override string Info => "Searches for all documents or documents of a given type. In the latter case document-specific information is shown (e.g. values of constants).";
        public override string Name => "documents";
    }

    // Zenranix.Modeler.Common.FindDocuments
    public class FindDocuments : Zenranix.Modeler.Common.FindQueryBase
    {
        // Fields
        private readonly Zenranix.Modeler.Core.IProject project;
        /// <summary>
        /// Null until the user picks an entry; the SelectedEntry getter then falls back to the
        /// first entry.
        /// </summary>
        private Zenranix.Modeler.Common.IFindDocumentsEntry _selectedEntry;
        /// <summary>
        /// Lazy builds the entry list once on first use, so the combo box, the fallback selection
        /// and PerformQuery all see the same entry instances.
        /// </summary>
        private readonly System.Lazy<System.Collections.Generic.IList<Zenranix.Modeler.Common.IFindDocumentsEntry>> cachedEntries;

        // Methods
        public FindDocuments([Zenranix.Common.NotNull] Zenranix.Modeler.Core.IProject project, System.Collections.Generic.IEnumerable<Zenranix.Modeler.Common.INamedDocumentTypeView> documentTypeViews)
        {
            // Fails at construction on a null project rather than later during the search.
            this.project = project ?? throw new System.ArgumentNullException(nameof(project));
            cachedEntries = new System.Lazy<System.Collections.Generic.IList<Zenranix.Modeler.Common.IFindDocumentsEntry>>(
                () => GetEntries(documentTypeViews).ToList());
        }

        /// <summary>
        /// The all-documents entry always comes first, followed by one entry per visible view
        /// sorted by name; that first place makes it the default selection.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Zenranix.Modeler.Common.IFindDocumentsEntry> GetEntries(System.Collections.Generic.IEnumerable<Zenranix.Modeler.Common.INamedDocumentTypeView> documentTypeViews)
        {
            yield return new Zenranix.Modeler.Common.AllDocumentsEntry();
            foreach (var view in documentTypeViews.Where(p => p.Visible).OrderBy(p => p.Name))
                yield return view.GetFindDocumentsEntry();
        }

        public override void CollectControls(Zenranix.Modeler.UIFramework.IGroup form)
        {
            // Captions upper-case the first letter of each entry name; the binding stores the pick
            // in _selectedEntry.
            form.AddComboBox("Document type", Entries, dt => Zenranix.Modeler.Utility.StringUtil.UpperCaseFirst(dt.Name))
                .Get(() => SelectedEntry)
                .Set(v => SelectedEntry = v);
            // Adds the controls of the entry selected at this moment; they come after the combo
            // box.
            SelectedEntry.CollectControls(form);
        }

        public override Zenranix.Modeler.Common.FindResultSet PerformQuery()
        {
            // Headers come from the selected entry's columns, in the order MatchDocument later
            // appends the values.
            var result = new Zenranix.Modeler.Common.FindResultSet(SelectedEntry.Columns.Select(c => c.Name).ToArray());
            foreach (Zenranix.Modeler.Core.IModule module in project.GetModules(Zenranix.Modeler.Projects.ModuleCategory.AppStoreAndUser))
            {
                // Each module's domain model is tested in addition to the documents its
                // GetDocuments call returns.
                MatchDocument(result, module.DomainModel);
                foreach (INamedDocument document in module.GetDocuments(true, false))
                    MatchDocument(result, document);
            }
            return result;
        }

        /// <summary>
        /// Adds one row per document the selected entry accepts, with one text per column in header
        /// order; the row has no element.
        /// </summary>
        private void MatchDocument(Zenranix.Modeler.Common.FindResultSet result, Zenranix.Modeler.Common.IDocument document)
        {
            if (!SelectedEntry.Match(document))
                return;

            var findResult = new Zenranix.Modeler.Common.FindResult(document);
            // Columns is enumerated again here, once per document; the iterator and getters only
            // produce values, so this is repeatable.
            foreach (var column in SelectedEntry.Columns)
                findResult.WithText(column.GetValue(document));
            result.Add(findResult);
        }


        // Properties
        private Zenranix.Modeler.Common.IFindDocumentsEntry SelectedEntry
        {
            // With nothing picked this returns the first entry, the all-documents entry, and stays
            // null only if there are no entries at all.
            get => _selectedEntry ?? Entries.FirstOrDefault();
            set => _selectedEntry = value;
        }

        private System.Collections.Generic.IEnumerable<Zenranix.Modeler.Common.IFindDocumentsEntry> Entries => cachedEntries.Value;

        /// <summary>
        /// The entry name doubles as the search text, for example "all documents" when nothing has
        /// been chosen.
        /// </summary>
        public override string SearchText => SelectedEntry.Name;
    }

    // Zenranix.Modeler.Common.FindEventHandlersFactory
    [Zenranix.Modeler.Utility.Service]
    public class FindEventHandlersFactory : Zenranix.Modeler.Common.DefaultFindQueryFactory<Zenranix.Modeler.Common.FindEventHandlers>
    {
        // Methods
        public FindEventHandlersFactory() { }
        /// <summary>
        /// No options or state beyond the project, so each call just wraps the project.
        /// </summary>
        public override Zenranix.Modeler.Common.FindEventHandlers CreateQuery(Zenranix.Modeler.Core.IProject project) => new Zenranix.Modeler.Common.FindEventHandlers(project);


        // Properties
        public override string Info => "Searches for all events handlers of all entities.";
        public override string Name => "event handlers";
    }

    // Zenranix.Modeler.Common.FindEventHandlers
    public class FindEventHandlers : Zenranix.Modeler.Common.FindQueryBase
    {
        // Fields
        private readonly Zenranix.Modeler.Core.IProject project;

        // Methods
        public FindEventHandlers([Zenranix.Common.NotNull] Zenranix.Modeler.Core.IProject project)
        {
            // Fails at construction on a null project.
            this.project = project ?? throw new System.ArgumentNullException(nameof(project));
        }

        public override Zenranix.Modeler.Common.FindResultSet PerformQuery()
        {
            // Four headers matching the four texts appended to each row below.
            var result = new Zenranix.Modeler.Common.FindResultSet("Entity", "Moment", "Event", "Microflow");
            foreach (Zenranix.Modeler.Core.IModule module in project.GetModules(Zenranix.Modeler.Projects.ModuleCategory.AppStoreAndUser))
            {
                Zenranix.Modeler.DomainModels.IDomainModel domainModel = module.DomainModel;
                foreach (Zenranix.Modeler.DomainModels.IEntity entity in domainModel.Entities)
                {
                    foreach (Zenranix.Modeler.DomainModels.EventHandler eventHandler in entity.EventHandlers)
                    {
                        // The row's document is the domain model and its element comes from the
                        // event handler, so the row points at the handler inside that model.
                        result.Add(domainModel, eventHandler)
                            .WithText(((Zenranix.Modeler.Utility.INamedObject)entity).Name)
                            .WithText(Zenranix.Modeler.Utility.EnumUtil.GetCaption(eventHandler.Moment))
                            .WithText(Zenranix.Modeler.Utility.EnumUtil.GetCaption(eventHandler.Event))
                            .WithText(eventHandler.MicroflowId?.Name);
                    }
                }
            }
            return result;
        }


        // Properties
        public override string SearchText => "event handlers";
    }

    // Zenranix.Modeler.Common.FindExcludedDocumentsFactory
    [Zenranix.Modeler.Utility.Service]
    public class FindExcludedDocumentsFactory : Zenranix.Modeler.Common.DefaultFindQueryFactory<Zenranix.Modeler.Common.FindExcludedDocuments>
    {
        // Methods
        public FindExcludedDocumentsFactory() { }
        /// <summary>
        /// Each call returns a new query for the given project.
        /// </summary>
        public override Zenranix.Modeler.Common.FindExcludedDocuments CreateQuery(Zenranix.Modeler.Core.IProject project) => new Zenranix.Modeler.Common.FindExcludedDocuments(project);


        // Properties
        public override string Info => "Searches for documents that are excluded from the project. Excluded documents are neither checked for errors nor deployed.";
        public override string Name => "excluded documents";
    }

    // Zenranix.Modeler.Common.FindExcludedDocuments
    public class FindExcludedDocuments : Zenranix.Modeler.Common.FindQueryBase
    {
        // Fields
        private readonly Zenranix.Modeler.Core.IProject project;

        // Methods
        public FindExcludedDocuments([Zenranix.Common.NotNull] Zenranix.Modeler.Core.IProject project)
        {
            // Fails at construction on a null project.
            if (project == null)
                throw new System.ArgumentNullException(nameof(project));
            this.project = project;
        }

        public override Zenranix.Modeler.Common.FindResultSet PerformQuery()
        {
            // No headers: rows carry only their document.
            var result = new Zenranix.Modeler.Common.FindResultSet();
            foreach (Zenranix.Modeler.Core.IModule module in project.GetModules(Zenranix.Modeler.Projects.ModuleCategory.AppStoreAndUser))
            {
                // The predicate accepts every document, so the Excluded test below is the only
                // filter.
                foreach (INamedDocument document in Zenranix.Modeler.Projects.FolderUtil.GetDocuments(module, p => true, true))
                {
                    // Only documents with Excluded set get a row.
                    if (document.Excluded)
                        result.Add(document);
                }
            }
            return result;
        }


        // Properties
        public override string SearchText => "excluded documents";
    }

    // Zenranix.Modeler.Common.FindExternallyUsedFlows`1
    public class FindExternallyUsedFlows<T> : Zenranix.Modeler.Common.FindQueryBase where T : Zenranix.Modeler.Microflows.MicroflowBase
    {
        // Fields
        private readonly Zenranix.Modeler.Core.IProject project;

        // Methods
        public FindExternallyUsedFlows([Zenranix.Common.NotNull] Zenranix.Modeler.Core.IProject project)
        {
            this.project = project;
        }

        public override Zenranix.Modeler.Common.FindResultSet PerformQuery()
        {
            // Usages are collected once per search, then each flow is tested against them by its
            // Identifier.
            IUsages usages = project.CollectUsages();
            var result = new Zenranix.Modeler.Common.FindResultSet();
            foreach (Zenranix.Modeler.Core.IModule module in project.GetModules(Zenranix.Modeler.Projects.ModuleCategory.AppStoreAndUser))
            {
                // GetDocuments<T> returns only documents of type T, so the type argument decides
                // whether microflows or nanoflows are searched.
                foreach (T flow in Zenranix.Modeler.Projects.FolderUtil.GetDocuments<T>(module, false))
                {
                    // A flow counts as externally used when its Identifier is among the usages'
                    // IdsThatNeedModuleRoles.
                    if (usages.IdsThatNeedModuleRoles.Contains(flow.Identifier))
                        result.Add(flow);
                }
            }
            return result;
        }


        // Properties
        public override string SearchText => "externally used " + Zenranix.Modeler.Utility.Description.Type(typeof(T), true);
    }

    // Zenranix.Modeler.Common.FindExternallyUsedMicroflowsFactory
    [Zenranix.Modeler.Utility.Service]
    public class FindExternallyUsedMicroflowsFactory : Zenranix.Modeler.Common.DefaultFindQueryFactory<Zenranix.Modeler.Common.FindExternallyUsedFlows<Zenranix.Modeler.Microflows.Microflow>>
    {
        // Methods
        public FindExternallyUsedMicroflowsFactory() { }
        /// <summary>
        /// Closes the generic query over Microflow.
        /// </summary>
        public override Zenranix.Modeler.Common.FindExternallyUsedFlows<Zenranix.Modeler.Microflows.Microflow> CreateQuery(Zenranix.Modeler.Core.IProject project) => new Zenranix.Modeler.Common.FindExternallyUsedFlows<Zenranix.Modeler.Microflows.Microflow>(project);


        // Properties
        public override string Info => "Searches for all microflows that are used from pages or that are published as a web service operation.";
        public override string Name => "externally used microflows";
    }

    // Zenranix.Modeler.Common.FindExternallyUsedNanoflowsFactory
    [Zenranix.Modeler.Utility.Service]
    public class FindExternallyUsedNanoflowsFactory : Zenranix.Modeler.Common.DefaultFindQueryFactory<Zenranix.Modeler.Common.FindExternallyUsedFlows<Zenranix.Modeler.Microflows.Nanoflow>>
    {
        // Methods
        public FindExternallyUsedNanoflowsFactory() { }
        /// <summary>
        /// Closes the generic query over Nanoflow.
        /// </summary>
        public override Zenranix.Modeler.Common.FindExternallyUsedFlows<Zenranix.Modeler.Microflows.Nanoflow> CreateQuery(Zenranix.Modeler.Core.IProject project) => new Zenranix.Modeler.Common.FindExternallyUsedFlows<Zenranix.Modeler.Microflows.Nanoflow>(project);


        // Properties
        public override string Info => "Searches for all nanoflows that are used from pages.";
        public override string Name => "externally used nanoflows";
    }

    // Zenranix.Modeler.Common.FindLargeFlows
    public class FindLargeFlows : Zenranix.Modeler.Common.FindQueryBase
    {
        // Fields
        private readonly Zenranix.Modeler.Core.IProject project;
        /// <summary>
        /// Threshold of 25 objects by default; the numeric control can change it before the search
        /// runs.
        /// </summary>
        private int minimumMicroflowObjectCount = 25;

        // Methods
        public FindLargeFlows([Zenranix.Common.NotNull] Zenranix.Modeler.Core.IProject project)
        {
            this.project = project;
        }

        public override void CollectControls(Zenranix.Modeler.UIFramework.IGroup form)
        {
            // Binds the threshold; this control accepts values from 1 up to int.MaxValue.
            form.AddNumericUpDown("Minimum size", 1, int.MaxValue, 1)
                .Get(() => minimumMicroflowObjectCount)
                .Set(v => minimumMicroflowObjectCount = v);
        }

        public override Zenranix.Modeler.Common.FindResultSet PerformQuery()
        {
            var result = new Zenranix.Modeler.Common.FindResultSet("Number of activities");
            foreach (Zenranix.Modeler.Core.IModule module in project.GetModules(Zenranix.Modeler.Projects.ModuleCategory.AppStoreAndUser))
            {
                foreach (Zenranix.Modeler.Microflows.MicroflowBase flow in Zenranix.Modeler.Projects.FolderUtil.GetDocuments<Zenranix.Modeler.Microflows.MicroflowBase>(module, false))
                {
                    // The count comes from GetAllMicroflowObjects(true) on each flow, for
                    // microflows, nanoflows and rules alike.
                    int objectCount = flow.GetAllMicroflowObjects(true).Count;
                    // The threshold is inclusive: at 25, a flow with 25 objects is listed and one
                    // with 24 is not.
                    if (objectCount >= minimumMicroflowObjectCount)
                        result.Add(flow, flow).WithNumber(objectCount);
                }
            }
            return result;
        }


        // Properties
        public override string SearchText => "large microflows, nanoflows and rules";
    }

    // Zenranix.Modeler.Common.FindLargeFlowsFactory
    [Zenranix.Modeler.Utility.Service]
    public class FindLargeFlowsFactory : Zenranix.Modeler.Common.DefaultFindQueryFactory<Zenranix.Modeler.Common.FindLargeFlows>
    {
        // Methods
        public FindLargeFlowsFactory() { }
        /// <summary>
        /// Each call returns a new query, so its threshold starts at the default again.
        /// </summary>
        public override Zenranix.Modeler.Common.FindLargeFlows CreateQuery(Zenranix.Modeler.Core.IProject project) => new Zenranix.Modeler.Common.FindLargeFlows(project);


        // Properties
        public override string Info => "Searches for large microflows, nanoflows and rules, where the size is determined by counting the number of activities.";
        public override string Name => "large microflows, nanoflows and rules";
    }
}
