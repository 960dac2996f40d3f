/*
 * An empty view model that the panel control takes as its data context and the provider exposes.
 */
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Controls.ViewModels;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View
{
    public class PerformanceBotPanelViewModel : ToolWindowContentViewModelBase
    {
        public PerformanceBotPanelViewModel()
        {
        }
    }
}
