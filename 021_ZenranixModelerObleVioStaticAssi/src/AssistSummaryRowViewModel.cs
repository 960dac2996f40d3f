/*
 * Wraps a summary row for display and gives every instance the same badge image, which is held in
 * a static field and loaded once when the class is first used.
 */
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Summary;
using Zenranix.Modeler.Theming;
using System.Drawing;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View
{
    public class AssistSummaryRowViewModel
    {
        private static readonly Image assistIcon = Icons.ZenranixAssistBadge;

        public readonly SummaryRow Row;
        
        internal AssistSummaryRowViewModel(SummaryRow row)
        {
            Row = row;
        }

        internal Image Icon
        {
            get => assistIcon;
        }
    }
}
