using Eto.Forms;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.BestPracticeTree
{
    internal partial class BestPracticeTreeColumn
    {
        /// <summary>
        /// The best practice's (or group's) label.
        /// </summary>
        private Control CreateLabel()
        {
            return BestPracticeColumnUtil.CreateLabel(model => model.Label);
        }
    }
}
