/*
 * Drops suggestion items below a probability threshold, but only in dev mode; otherwise every item
 * passes unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    [Service]
    public class SuggestionItemFilter : ISuggestionItemFilter
    {
        private readonly IModelerSettingsManager settingsManager;
        private readonly IDevSettingsProvider devSettingsProvider;

        public SuggestionItemFilter(IModelerSettingsManager settingsManager, IDevSettingsProvider devSettingsProvider)
        {
            this.settingsManager = settingsManager;
            this.devSettingsProvider = devSettingsProvider;
        }

        public IEnumerable<MarsSuggestionItem> Filter(IEnumerable<MarsSuggestionItem> suggestionItems)
        {
            if (devSettingsProvider.IsDevModeEnabled)
            {
                // The setting is a percentage: 75 becomes 0.75, keeping items with Probability of
                // at least 0.75. Dividing by 100.0 keeps the fraction even if the setting is an
                // integer.
                double threshold = settingsManager.Settings.ZenranixAssistSuggestionThreshold / 100.0;
                // The threshold is fixed now, but items are tested only when the result is
                // enumerated.
                return suggestionItems.Where(x => x.Probability >= threshold);
            }

            return suggestionItems;
        }
    }
}
