/*
 * Contract for a preferences view that builds its own tab into a supplied tab control, exposes
 * four read-only assist flags, and offers an UpdateSettings call.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Properties;

namespace Zenranix.Modeler.Common.ObleVio;

public interface IObleVioPreferencesView
{
    void CollectObleVioTab(TabControlSpec tabControl);
    bool EnableZenranixAssist { get; }
    bool SuggestPredefinedVariables { get; }
    bool EnableValidationAssist { get; }
    bool ShowZenranixAssistBestPracticeBotRecommendationsInEditor { get; }
    void UpdateSettings();
}
