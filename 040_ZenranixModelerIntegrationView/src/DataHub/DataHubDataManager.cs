/*
 * Runs a catalog search and turns the matched entities into one service view model per publishing
 * service. SearchAsync creates a new catalog client on each call and turns a failed response into
 * a failed Result. Otherwise it hands the results to ProcessSearchResults, which groups them and
 * builds each view model through CreateViewModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.DataHubConnector.Catalog;
using Zenranix.Modeler.Integration.DataHub;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Environment = Zenranix.Modeler.DataHubConnector.Catalog.Environment;

namespace Zenranix.Modeler.Integration.View.DataHub
{
    [Service]
    internal class DataHubDataManager : IDataHubDataManager
    {
        private readonly ICatalogClientFactory catalogClientFactory;
        private readonly IPopupManager popupManager;

        public DataHubDataManager(ICatalogClientFactory catalogClientFactory, IPopupManager popupManager)
        {
            this.catalogClientFactory = catalogClientFactory;
            this.popupManager = popupManager;
        }

        public async Task<Result<List<DataHubServiceViewModel>>> SearchAsync(string searchText)
        {
            var response = await  catalogClientFactory.Create().SearchAsync(searchText);
            // No results are processed on failure, and the response's exception and error message
            // are carried over unchanged.
            if (response.Failed)
                return Result.Failure<List<DataHubServiceViewModel>>(response.Exception, response.ErrorMessage);

            // The plain list becomes the Result through an implicit conversion, which the async
            // return type requires.
            return ProcessSearchResults(response.Value.Results);
        }

        private List<DataHubServiceViewModel> ProcessSearchResults(IEnumerable<Entity> results)
        {
            var viewModels = new List<DataHubServiceViewModel>();
            // One service entry per published service (publisher name and version); every entity
            // from that service becomes a child node of the same entry.
            foreach (var resultGroup in results.GroupBy(r => r.PublishedBy))
            {
                // Each entity in the group becomes a node labelled with its own name and the
                // remote entity icon.
                var entityNodes = resultGroup.Select(entity => new DataHubEntityNode(entity,entity.Name, EtoIcons.EntityRemote, true)).ToList();

                // One entity picked by FirstNotNull supplies the version, environments, publisher,
                // description and link for the whole entry.
                var entityWithMostInfo = resultGroup.FirstNotNull();
                var version = entityWithMostInfo.VersionText;
                var environments = entityWithMostInfo.PublishedBy.PublishedInEnvironments;
                var publisherName = entityWithMostInfo.PublishedBy.Publisher.Name;
                // Null when the entity has no link with rel "DataHubLocation"; CreateViewModel then
                // passes a null Uri.
                var restApiCatalogLink = entityWithMostInfo.Links.FirstOrDefault(l => l.Rel == "DataHubLocation")?.Href;

                // The group key's publisher name and publisherName are the same, used both as the
                // entry's name and as its contact.
                viewModels.Add(CreateViewModel(resultGroup.Key.Publisher.Name, entityWithMostInfo.Description, entityNodes,
                    version,
                    environments,
                    publisherName, restApiCatalogLink));
            }

            return viewModels;
        }

        private DataHubServiceViewModel CreateViewModel(string name, string description, IEnumerable<DataHubEntityNode> entityNodes, string version, List<Environment> environments, string contact, string link)
        {
            // A missing link gives a null Uri. A present link must be absolute, because new
            // Uri(string) throws UriFormatException on relative or malformed text.
            return new DataHubServiceViewModel(popupManager, name, description, entityNodes, version, environments, contact, link != null ? new Uri(link) : null, new string[0]);
        }
    }
}
