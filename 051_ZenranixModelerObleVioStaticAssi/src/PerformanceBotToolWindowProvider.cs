/*
 * Registers the performance recommendations panel as a dockable tool window, docked on the right
 * by default, with a fixed id, titles and ordering. Visibility and availability both depend on the
 * market restrictions flag. Init creates the view model and then the panel control, which receives
 * the shared view parameter object. View and ViewModel return null until Init has run.
 */
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.ObleVio.PerformanceBot.View.Utils;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Settings;
using IToolWindowContentViewModel = Zenranix.Modeler.Core.View.ToolWindows.IToolWindowContentViewModel;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View
{
    [Service]
    public class PerformanceBotToolWindowProvider : ToolWindowProvider
    {
        public const string ID = "PerformanceBot";
        private readonly IPerformanceBotViewParameterObject parameters;
        private readonly IMarketRestrictions marketRestrictions;

        private PerformanceBotPanelControl view;
        private PerformanceBotPanelViewModel viewModel;

        public PerformanceBotToolWindowProvider(IPerformanceBotViewParameterObject parameters, IMarketRestrictions marketRestrictions)
        {
            this.parameters = parameters;
            this.marketRestrictions = marketRestrictions;
        }

        public override string Id => ID;
        public override string Title => "ObleVio Performance Bot";
        /// <summary>
        /// The ampersand marks the menu access key, which is the letter r.
        /// </summary>
        public override string MenuItemTitle => "ObleVio Pe&rformance Bot";
        public override int MenuItemPosition => 10;
        /// <summary>
        /// When the assist feature is disabled by market restrictions, the window is hidden by
        /// default and also disabled.
        /// </summary>
        public override bool DefaultIsVisible => !marketRestrictions.ZenranixAssistDisabled;
        public override bool IsEnabled => !marketRestrictions.ZenranixAssistDisabled;
        public override DefaultDockPosition DefaultDockPosition => DefaultDockPosition.Right;
        public override int Order => 3;
        public override IDockableWindowContent View => view;
        public override IToolWindowContentViewModel ViewModel => viewModel;

        public override void Init()
        {
            viewModel = new PerformanceBotPanelViewModel();
            // The view model must exist before the control, because the control's constructor uses
            // it as its DataContext.
            view = new PerformanceBotPanelControl(viewModel, parameters);
        }
    }
}
