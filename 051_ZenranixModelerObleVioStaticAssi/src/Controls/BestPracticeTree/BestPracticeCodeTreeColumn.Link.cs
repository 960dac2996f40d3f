/*
 * Builds the column's cell as a transparent hyperlink button whose text and target are both bound
 * to the row's model, the code for the text and the documentation URL for the target. Both
 * bindings register through BestPracticeColumnUtil's AddChangeEvent and RemoveChangeEvent
 * handlers.
 */
using System;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.Buttons;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.BestPracticeTree
{
    internal partial class BestPracticeCodeTreeColumn
    {
        /// <summary>
        /// The best practice's code as a link to its documentation.
        /// </summary>
        private Control CreateControl()
        {
            var link = new HyperlinkButton(Colors.Transparent) { ToolTip = LINK_TOOLTIP };
            // A row without a model, or a model with a null Code, shows empty text instead of
            // null.
            link.TextBinding.BindDataContext<ITreeItemViewModel>(
                vm => BestPracticeColumnUtil.GetModel(vm)?.Code ?? string.Empty,
                null,
                BestPracticeColumnUtil.AddChangeEvent,
                BestPracticeColumnUtil.RemoveChangeEvent);
            link.UriBinding.BindDataContext<ITreeItemViewModel>(
                vm => ToUri(BestPracticeColumnUtil.GetModel(vm)?.DocumentationUrl),
                null,
                BestPracticeColumnUtil.AddChangeEvent,
                BestPracticeColumnUtil.RemoveChangeEvent);
            return link;
        }

        private static Uri ToUri(string url)
        {
            // Only an absolute URL is kept; a null, empty or relative value such as "docs/page"
            // gives a null Uri.
            return Uri.TryCreate(url, UriKind.Absolute, out var uri) ? uri : null;
        }
    }
}
