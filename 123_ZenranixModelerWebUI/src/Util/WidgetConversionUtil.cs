using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Util
{
    /// <summary>
    /// Steps the page editors take after a widget is put on a page.
    /// </summary>
    public static class WidgetConversionUtil
    {
        /// <summary>
        /// Puts the focus on a widget just added, so the user can go on with it at once.
        /// </summary>
        public static void FocusNewWidget(IFormEditor formEditor, Widget widget)
        {
            formEditor.FocusElement(new FocusInfo(widget));
        }
    }
}
