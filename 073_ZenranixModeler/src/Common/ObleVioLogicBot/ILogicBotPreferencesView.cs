using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Common.ObleVioLogicBot
{
    public interface ILogicBotPreferencesView
    {
        /// <summary>
        /// Adds the ObleVio preferences tab to the given tab control.
        /// </summary>
        void CollectObleVioTab(TabControlSpec tabControl);

        bool EnableZenranixAssist { get; }
        
        bool SuggestPredefinedVariables { get; }

        /// <summary>
        /// This value is the threshold that a suggestion is measured against.
        /// </summary>
        int ZenranixAssistSuggestionThreshold { get; }

        bool ShowZenranixAssistPerformanceBotRecommendationsInEditor { get; }
    }
}
