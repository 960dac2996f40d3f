/*
 * Lists the OData services published by the project's source modules, for the integration
 * performance detectors, by asking the context's project for those documents.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration.ODataServices.Publish;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.Integration;

[Service]
internal class BestPracticeBotPublishedODataServiceProvider : IBestPracticeBotPublishedODataServiceProvider
{
    /// <summary>
    /// ModuleTypeFilter.Source limits the documents to source modules; the enumerable comes
    /// straight from the project query.
    /// </summary>
    public IEnumerable<PublishedODataService> GetODataServices(BestPracticeBotContext context) => context.Project.GetDocuments<PublishedODataService>(ModuleTypeFilter.Source);
}
