using Zenranix.Modeler.DataHub.Catalog;

namespace Zenranix.Modeler.Integration.View.DataHub
{
    /*
     * Do not add registration for this type. Consumers decide if they want to use the specific factory
     * or a customized factory.
     */
    public interface IDataHubServiceViewModelFactory
    {
        /// <summary>
        /// showAllCaption is the text for the show-all link; the flags set the tree's initial
        /// expansion, sorting of attributes and associations, how excluded attributes are shown,
        /// and whether local names are used.
        /// </summary>
        IDataHubServiceViewModel Create(DataHubServiceData serviceData,
                                        string showAllCaption,
                                        bool initiallyExpandEntityNodes,
                                        bool initiallySortAttributes,
                                        bool visualizeExcludedAttributes,
                                        bool initiallySortAssociations,
                                        bool useLocalNames);
    }
}
