/*
 * Backs the catalog search panel. Setting SearchText runs a catalog search, and the result is
 * processed through Dispatcher. Entities are grouped by their publisher into service nodes with
 * entity children and shown in the tree. Message reports an inactive catalog, an empty search, or
 * an error. For a dragged entity it creates a CatalogEntitiesSource that shares this view model's
 * dependencies.
 */
using System.Linq;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Integration.Catalog;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Utility;


namespace Zenranix.Modeler.Integration
{
    public class CatalogViewModel : MessageViewModel
    {
        private readonly ICatalog catalog;
        private readonly IODataMetadataReader metadataReader;
        private readonly IStorageUI storageUI;
        private readonly IUrlOpener urlOpener;
        private readonly IUpdaterFactory updaterFactory;

        private const string CATALOG_NOT_ACTIVE_MESSAGE = "Nothing to connect";
        private string searchText;

        public Controls.Tree.TreeViewModel<object> TreeViewModel { get; } = new Controls.Tree.TreeViewModel<object>
        {
            ShowFilter = false
        };

        public CatalogViewModel(ICatalog catalog, IODataMetadataReader metadataReader, IStorageUI storageUI, IUrlOpener urlOpener, IUpdaterFactory updaterFactory)
        {
            this.catalog = catalog;
            this.metadataReader = metadataReader;
            this.storageUI = storageUI;
            this.urlOpener = urlOpener;
            this.updaterFactory = updaterFactory;
            
            // Sets the field directly because no view is bound yet, so no change notification is
            // needed.
            if (!catalog.CatalogIsActive)
            {
                message = CATALOG_NOT_ACTIVE_MESSAGE;
            }
            
            // Any property change raised by the catalog re-evaluates the inactive message.
            catalog.PropertyChanged += (_, __) => SetCatalogActiveMessage();
        }

        /// <summary>
        /// Only fills an empty message or clears its own inactive message, so "no results" and
        /// error messages are never overwritten here.
        /// </summary>
        private void SetCatalogActiveMessage()
        {
            if (!catalog.CatalogIsActive && string.IsNullOrEmpty(Message))
            {
                Message = CATALOG_NOT_ACTIVE_MESSAGE;
            }
            if (catalog.CatalogIsActive && Message == CATALOG_NOT_ACTIVE_MESSAGE)
            {
                Message = null;
            }
        }
        
        public bool HasResults => TreeViewModel.Nodes.Any();

        public string SearchText
        {
            get { return searchText; }
            set
            {
                // Runs only when the value actually changes. The search call itself blocks on the
                // setter's thread.
                if (SetField(ref searchText, value))
                {
                    Search();
                    TreeViewModel.ExpandAll();
                }
            }
        }

        public CatalogEntitiesSource CatalogEntitiesSource(Catalog.Entity entity)
        {
            return new CatalogEntitiesSource(entity, catalog, metadataReader, storageUI, updaterFactory);
        }
        
        public void Search()
        {
            var results = catalog.Search(SearchText);

            // Only the processing of results goes through Dispatcher. The default dispatcher runs
            // it inline.
            Dispatcher.Invoke(() => ProcessSearchResults(results));
        }
  
        private void ProcessSearchResults(Result<SearchResult> results)
        {
            if (results.Successful)
            {
                if (results.Value.Results.Any())
                {
                    Message = null;
                    SetTreeNodes(results.Value.Results);
                }
                else
                {
                    // An empty query sets an empty message, so HasMessage stays false. A query
                    // "abc" with no hits shows "No results found for 'abc'".
                    Message = string.IsNullOrEmpty(SearchText) ? string.Empty : "No results found for '" + SearchText + "'";
                    SetTreeNodes(Enumerable.Empty<Catalog.Entity>());
                }
            }
            else
            {
                Message = results.ErrorMessage;
                SetTreeNodes(Enumerable.Empty<Catalog.Entity>());
            }
        }

        private void SetTreeNodes(System.Collections.Generic.IEnumerable<Catalog.Entity> results)
        {
            // Groups use the equality of PublishedBy, giving one header node per distinct
            // publisher.
            var groups = results.GroupBy(x => x.PublishedBy);

            // The node sequence is assigned as a deferred query, then HasResults is re-announced.
            TreeViewModel.Nodes = groups.Select(v => new CatalogServiceNode(v.Key, v, urlOpener));
            
            OnPropertyChanged(nameof(HasResults));
        }
    }
    
}
