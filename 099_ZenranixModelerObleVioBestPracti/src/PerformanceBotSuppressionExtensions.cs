/*
 * Decides whether a stored suppression covers a location. Only document locations can match. The
 * suppression's element type selects which document kind must be present, and that document's ID
 * is compared with the suppression's Uuid.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using PerformanceBotSuppression = Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.StaticAssistSuppression;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot;

public static class PerformanceBotSuppressionExtensions
{
    public static bool MatchesLocation(this PerformanceBotSuppression suppression, ILocation location)
    {
        if (location is not DocumentLocation documentLocation)
        {
            return false;
        }

        // Both kind and ID must agree: a Page suppression whose Uuid equals a microflow's ID gives
        // false. A Module suppression compares the document's module, so it covers every document
        // in that module.
        return suppression.TypeOfElement switch
        {
            TypeOfElement.DomainModel => documentLocation.Document is DomainModel dm && dm.ID == suppression.Uuid,
            TypeOfElement.Page => documentLocation.Document is Page p && p.ID == suppression.Uuid,
            TypeOfElement.Microflow => documentLocation.Document is Microflow m && m.ID == suppression.Uuid,
            TypeOfElement.Rule => documentLocation.Document is Microflows.Rule m && m.ID == suppression.Uuid,
            TypeOfElement.Module => documentLocation.GetModule() is { } m && m.ID == suppression.Uuid,
            _ => false
        };
    }
}
