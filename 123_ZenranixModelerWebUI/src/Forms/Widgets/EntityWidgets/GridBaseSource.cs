/*
 * Abstract base for grid data sources over an entity path, adding search bar, sort bar and
 * wait-for-search settings to EntityPathSource. Both constructors build the same starting state:
 * the wait flag off, a fresh search bar, the container's default search bar type and a new sort
 * bar. The SearchBarType setter keeps the bar type and the bar object in step, dropping or
 * creating the bar inside one undoable step. Check validates persistability and the wait/search
 * combination before passing control to the search and sort bars. Subclasses supply the allowed
 * button types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SortBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids;
using Zenranix.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets
{
    [ModelClass("Forms", "GridBaseSource")]
    public abstract class GridBaseSource : EntityPathSource, IGridSortBarContainer, IGridSource, Elements.IFormsElementContainer, IHaveGridSearch
    {
        private readonly UndoAware<SearchBarTypeEnum> _searchBarType;
        private readonly UndoAware<bool> _waitForSearch;
        private readonly UndoAware<Grids.Common.SearchBars.SearchBar> _searchBar;
        /// <summary>
        /// A plain field, not an undo-aware holder, so assignments made through SortBar bypass
        /// undo.
        /// </summary>
        private GridSortBar sortBar;
        
        [UsedImplicitly]
    	protected GridBaseSource(EntityWidget container)
    		: this((IGridBaseSourceContainer)container)
    	{
        }

        /// <summary>
        /// The container is passed to the base as an IDataSourceContainer. The Container property
        /// then casts base.Container back to IGridBaseSourceContainer to read its default search
        /// bar type.
        /// </summary>
        protected GridBaseSource(IGridBaseSourceContainer container, EntityPath entityPath = null)
            : base((IDataSourceContainer)container, entityPath)
        {
            _waitForSearch = new UndoAware<bool>(this, false);
            _searchBar = new UndoAware<Grids.Common.SearchBars.SearchBar>(this, new Grids.Common.SearchBars.SearchBar(this));
            _searchBarType = new UndoAware<SearchBarTypeEnum>(this, Container.DefaultSearchBarType);
            sortBar = new GridSortBar(this);
        }

        /// <summary>
        /// The form the sources of the data sources folder create: the entity comes as a reference.
        /// </summary>
        protected GridBaseSource(IDataSourceContainer container, EntityRef entityRef)
            : base(container, entityRef)
        {
            // Same initialization as the path-based constructor. The Container cast means the
            // IDataSourceContainer given here must also implement IGridBaseSourceContainer.
            _waitForSearch = new UndoAware<bool>(this, false);
            _searchBar = new UndoAware<Grids.Common.SearchBars.SearchBar>(this, new Grids.Common.SearchBars.SearchBar(this));
            _searchBarType = new UndoAware<SearchBarTypeEnum>(this, Container.DefaultSearchBarType);
            sortBar = new GridSortBar(this);
        }

        /// <summary>
        /// Persisted storage for the bar type. Its setter writes without recording undo; user edits
        /// go through SearchBarType.
        /// </summary>
        [ModelProperty("SearchBarType", RetentionType.Small)]
        protected SearchBarTypeEnum DbSearchBarType {
            get { return _searchBarType.Value; }
            set { _searchBarType.Value = value; }
        }

        public SearchBarTypeEnum SearchBarType {
            get { return DbSearchBarType; }
            // Switching to None discards the bar, and switching from None creates a fresh one.
            // Moving between two shown types, for example AlwaysOpen to FoldableOpen, keeps the
            // existing bar and its configuration.
            private set { UndoManager.PropDo(this, "search bar type", () => { 
                DbSearchBarType = value; 
                if (value == SearchBarTypeEnum.None && SearchBar != null) {
                    SearchBar = null;
                }
                else if (value != SearchBarTypeEnum.None && SearchBar == null) {
                    SearchBar = new Grids.Common.SearchBars.SearchBar(this);
                }
            }); }
        }

        /// <summary>
        /// The property containing the configuration of the sortbar.
        /// </summary>
        [ModelProperty("SortBar", RetentionType.Small)]
        public GridSortBar SortBar
        {
            // The setter stores the value directly, with no undo step and no null check.
            get { return sortBar; }
            set { sortBar = value; }
        }

        /// <summary>
        /// The property containing the configuration of the searchbar.
        /// </summary>
        [ModelProperty("SearchBar", RetentionType.Small), CanBeNull]
        public Grids.Common.SearchBars.SearchBar SearchBar {
            get { return _searchBar.Value; }
            set { UndoManager.PropDo(this, "search bar", () => { _searchBar.Value = value; }); }
        }

        /// <summary>
        /// The search bar, as the grid features that search (the search button, the generated
        /// search fields) ask for it.
        /// </summary>
        public Grids.Common.SearchBars.SearchBar Search => SearchBar;

        EntityWidget IDocumentObject<EntityWidget>.Container
        {
            // The cast means reading this through the interface throws unless the container really
            // is an EntityWidget.
            get { return (EntityWidget)base.Container; }
            set { base.Container = value; }
        }

        EntityWidget Zenranix.ModelSDK.Structures.IElement<EntityWidget>.Container => (EntityWidget)base.Container;

        [ModelProperty("WaitForSearch", RetentionType.Small)]
        public bool WaitForSearch {
            get { return _waitForSearch.Value; }
            set { UndoManager.PropDo(this, "wait for search", () => { _waitForSearch.Value = value; }); }
        }

        /// <summary>
        /// Hides the base Container with a typed view. Each read casts, so every container this
        /// source holds must implement IGridBaseSourceContainer.
        /// </summary>
        private IGridBaseSourceContainer Container
        {
            get { return (IGridBaseSourceContainer) base.Container; }
        }

        public override bool Check(IProblems problems) {
            if (!base.Check(problems)) {
                return false;
            }

            // A non-persistable entity is reported as an error, but checking continues and the
            // method still returns true.
            if (!EntityContainerUtil.GetEntity(this).Persistable) {
                problems.LegacyAddError("A database data source cannot be based on entity {0} because it is not persistable.", EntityContainerUtil.GetEntity(this)).At(this).At(EntityContainerUtil.GetEntity(this));
            }

            // Waiting for a search needs a bar that starts visible. Any type other than
            // FoldableOpen or AlwaysOpen is an error, for example WaitForSearch with None.
            if (WaitForSearch && SearchBarType != SearchBarTypeEnum.FoldableOpen && SearchBarType != SearchBarTypeEnum.AlwaysOpen) {
                problems.LegacyAddError("If the grid waits for a search request, the search bar must be (initially) shown (see property 'Show search bar').").At(this);
            }

            // The search bar is checked only when it is both configured to show and present.
            if (SearchBarType != SearchBarTypeEnum.None && SearchBar != null) {
                SearchBar.Check(problems);
            }
            // Checked unconditionally, so SortBar must be non-null here.
            SortBar.Check(problems);

            return true;
        }

        protected override LocalizableString GetDescriptionDetails() {
            // Yields ", from database over association 'X'" with the first step's association name
            // when the path has steps, and ", from database" otherwise. The text is marked as not
            // internationalized.
            if (EntityPath == null) {
                return LocalizableString.Empty;
            }
            if (EntityPath.HasSteps) {
                return Localizations.NotI18n(String.Format(", from database over association '{0}'", EntityPath.Steps[0].AssociationId.Name));
            }
            return Localizations.NotI18n(", from database");
        }

        public override EntityIdentifier EntityId {
            // Derived from the entity path's end point rather than stored separately.
            get { return ObjectUtil.Apply(EntityPath, p => p.EndPointId); }
        }

        public void RemoveChild(Elements.IFormsElement child) {
            // Always throws, so children can never be removed through this container.
            throw new InvalidOperationException();
        }

        public override void CollectControls(IGroup grp) {
            base.CollectControls(grp);
            // The combo box default matches the container default used at construction.
            grp.AddComboBoxEnum<SearchBarTypeEnum>("Show search bar")
                .Get(() => SearchBarType)
                .Set(v => SearchBarType = v)
                .DefaultValue(Container.DefaultSearchBarType);

            // The wait option is shown only while a search bar type other than None is selected. A
            // WaitForSearch set earlier persists after switching to None, and Check then reports
            // it.
            if (SearchBarType != SearchBarTypeEnum.None) {
                grp.AddRadioButtonsBool("Wait for search")
                    .Get(() => WaitForSearch)
                    .Set(v => WaitForSearch = v)
                    .DefaultValue(false);
            }
        }

        /// <summary>
        /// Each concrete grid source decides which button types it accepts.
        /// </summary>
        public abstract IEnumerable<ItemType> GetAllowedButtonTypes();
    }
}
