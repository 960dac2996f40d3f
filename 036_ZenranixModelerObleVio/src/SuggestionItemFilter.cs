/*
 * Filters suggestion items by probability, but only while dev mode is on; otherwise every item
 * passes through unchanged.
 */
namespace Zenranix.Modeler.ObleVio
{
    using System.Collections.Generic;
    using System.Linq;
    using Zenranix.Modeler.Main;
    using Zenranix.Modeler.ObleVio.MarsService.Model;
    using Zenranix.Modeler.Utility;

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
                // The setting is a percentage, and dividing by 100d makes it a fraction: 75
                // becomes 0.75, which keeps items whose Probability is at least 0.75. The Where
                // runs only when the result is enumerated.
                double threshold = settingsManager.Settings.ZenranixAssistSuggestionThreshold / 100d;
                return suggestionItems.Where(x => x.Probability >= threshold);
            }

            return suggestionItems;
        }
    }
}
