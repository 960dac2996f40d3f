/*
 * Pluggable factory for Data Hub service view models. CanCreateViewModelFor tells whether an
 * implementation handles a given service's data. Create builds the view model from that data, a
 * "show all" caption, and five flags for expansion, sorting, excluded attributes and local names.
 */
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View.DataHub
{
    [RegisterAll]
    public interface IDataHubServiceViewModelCustomFactory
    {
        IDataHubServiceViewModel Create(DataHubServiceData serviceData,
                                        string showAllCaption,
                                        bool initiallyExpandEntityNodes,
                                        bool initiallySortAttributes,
                                        bool visualizeExcludedAttributes,
                                        bool initiallySortAssociations,
                                        bool useLocalNames);

        bool CanCreateViewModelFor(DataHubServiceData serviceData);
    }
}
