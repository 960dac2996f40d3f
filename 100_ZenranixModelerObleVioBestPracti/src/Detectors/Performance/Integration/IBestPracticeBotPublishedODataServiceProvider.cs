/*
 * Declares a source of the published OData services that apply to a given best practice bot
 * context.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Integration.ODataServices.Publish;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.Integration
{
    public interface IBestPracticeBotPublishedODataServiceProvider
    {
        IEnumerable<PublishedODataService> GetODataServices(BestPracticeBotContext context);
    }
}
