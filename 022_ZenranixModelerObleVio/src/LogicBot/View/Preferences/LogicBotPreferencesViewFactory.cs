/*
 * Supplies the Logic Bot section of the preferences dialog. The factory gives every Create call a
 * new view. The view's constructor takes a snapshot of the switch status and two saved settings.
 * CollectObleVioTab then adds a "Zenranix Assist" tab holding a "Logic Bot" group. Its controls
 * read and write those snapshot properties through Get and Set lambdas, so editing a control
 * changes the view's properties rather than the settings themselves.
 */
using System.Windows.Forms;
using Zenranix.Modeler.Common.ObleVioLogicBot;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.ObleVio.LogicBot.AssistSwitch;

namespace Zenranix.Modeler.ObleVio.LogicBot.View.Preferences
{
    [Service]
    class LogicBotPreferencesViewFactory : ILogicBotPreferencesViewFactory
    {
        private readonly IAssistSwitch assistSwitch;
        private readonly IDevSettingsProvider devSettingsProvider;
        private readonly IModelerSettingsManager modelerSettingsManager;

        public LogicBotPreferencesViewFactory(IModelerSettingsManager modelerSettingsManager, IDevSettingsProvider devSettingsProvider, IAssistSwitch assistSwitch)
        {
            this.modelerSettingsManager = modelerSettingsManager;
            this.devSettingsProvider = devSettingsProvider;
            this.assistSwitch = assistSwitch;
        }

        /// <summary>
        /// Each call builds a new view, so the values it shows are read fresh from the switch and
        /// the settings at that moment.
        /// </summary>
        public ILogicBotPreferencesView Create()
        {
            return new LogicBotPreferencesView(modelerSettingsManager, devSettingsProvider, assistSwitch);
        }
    }

    [Service]
    class LogicBotPreferencesView : ILogicBotPreferencesView
    {
        private readonly IDevSettingsProvider devSettingsProvider;
        private readonly IAssistSwitch assistSwitch;
        /// <summary>
        /// Backing field for EnableZenranixAssist. Only the constructor and the checkbox binding
        /// write it.
        /// </summary>
        private bool enableZenranixAssist;

        public LogicBotPreferencesView(IModelerSettingsManager modelerSettingsManager, IDevSettingsProvider devSettingsProvider, IAssistSwitch assistSwitch)
        {
            this.devSettingsProvider = devSettingsProvider;
            this.assistSwitch = assistSwitch;

            var modelerSettings = modelerSettingsManager.Settings;

            // The checkbox reflects the live switch, so an OffUntilNextLaunch status shows as
            // unchecked.
            this.EnableZenranixAssist = assistSwitch.CurrentStatus == SwitchStatus.On;
            // These two values come straight from saved settings. EnableZenranixAssist comes from
            // the switch instead.
            this.SuggestPredefinedVariables = modelerSettings.ShowZenranixAssistPredefinedVariablesSuggestions;
            this.ZenranixAssistSuggestionThreshold = modelerSettings.ZenranixAssistSuggestionThreshold;
        }

        public bool EnableZenranixAssist
        {
            get => enableZenranixAssist;
            private set => enableZenranixAssist = value;
        }

        public bool SuggestPredefinedVariables { get; private set; }

        public int ZenranixAssistSuggestionThreshold { get; private set; }

        public bool ShowZenranixAssistPerformanceBotRecommendationsInEditor { get; private set; }

        public void CollectObleVioTab(TabControlSpec tabControl)
        {
            var zenranixAssistGroup = tabControl.AddTabPage("Zenranix Assist", false);
            var logicBotGroup = zenranixAssistGroup.AddGroupBox("Logic Bot");
            CollectObleVioLogicBotTab(logicBotGroup);
        }

        private void CollectObleVioLogicBotTab(GroupBoxSpec group)
        {
            // The Set lambdas are declared inside the class, so they can reach the private
            // setters. They are the only way the dialog changes these values.
            group.AddCheckBox("Enable ObleVio Logic Bot")
                .Get(() => EnableZenranixAssist)
                .Set(v => EnableZenranixAssist = v);
            group.AddCheckBox("Show suggestions for system variables")
                .Get(() => SuggestPredefinedVariables)
                .Set(v => SuggestPredefinedVariables = v);

            group.AddLabel("Include system variables like ‘currentUser’ and ‘latestError’. These are excluded by default.", 0);

            // The threshold control is added only in dev mode. Outside dev mode the property keeps
            // the value loaded from settings and is never edited.
            if (devSettingsProvider.IsDevModeEnabled)
            {
                group.AddNumericUpDown("Threshold", 0, 100, 1)
                    .Get(() => ZenranixAssistSuggestionThreshold)
                    .Set(v => ZenranixAssistSuggestionThreshold = v);

                group.AddLabel("Sets the minimum probability threshold. Suggestions with lower probability will not be rendered. (Dev mode only)", 0);
            }
        }
    }
}
