using System;
using System.Linq;
using System.Threading.Tasks;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.SchemaDiffer;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View.DataHub
{
    /// <summary>
    /// Loads the contract of another version or endpoint of a consumed service from the Data Hub
    /// catalog, for the version switch dialogs: the service details, the parsed contract and,
    /// when the changes are shown, a text listing how the contract differs from the one the
    /// service has now.
    /// </summary>
    internal class DiffResultComposer
    {
        private readonly IDataHubDataManager dataHubDataManager;
        private readonly IODataMetadataReader oDataMetadataReader;
        private readonly ISchemaDiffer schemaDiffer;
        private readonly bool showDiffResults;

        public DiffResultComposer(IDataHubDataManager dataHubDataManager, IODataMetadataReader oDataMetadataReader, ISchemaDiffer schemaDiffer, bool showDiffResults)
        {
            this.dataHubDataManager = dataHubDataManager;
            this.oDataMetadataReader = oDataMetadataReader;
            this.schemaDiffer = schemaDiffer;
            this.showDiffResults = showDiffResults;
        }

        /// <summary>
        /// The diff text is null when the changes are not shown.
        /// </summary>
        public async Task<Result<(DataHubServiceDetailsData, ODataMetadata, string)>> ComposeAsync(RemoteEntitySourceDocument service, string catalogUrl)
        {
            var detailsResult = await dataHubDataManager.GetServiceDetailsAsync(catalogUrl);
            return detailsResult.Then(serviceDetails => Result.CatchExceptions(() => Compose(service, serviceDetails)));
        }

        private (DataHubServiceDetailsData, ODataMetadata, string) Compose(RemoteEntitySourceDocument service, DataHubServiceDetailsData serviceDetails)
        {
            var includes = serviceDetails.MetadataContractIncludes?.ToList() ?? new System.Collections.Generic.List<string>();
            var metadataReferences = oDataMetadataReader.ReadReferences(serviceDetails.MetadataContract, includes).ToList();
            var metadata = oDataMetadataReader.Read(serviceDetails.MetadataContract, metadataReferences, serviceDetails.MetadataHash);

            string diffText = null;
            if (showDiffResults)
            {
                var diffs = schemaDiffer.Diff(service.Schema, metadata.Schema).ToList();
                diffText = diffs.Any()
                    ? string.Join(Environment.NewLine, diffs.Select(diff => diff.Description))
                    : "The contract has not changed.";
            }

            return (serviceDetails, metadata, diffText);
        }
    }
}
