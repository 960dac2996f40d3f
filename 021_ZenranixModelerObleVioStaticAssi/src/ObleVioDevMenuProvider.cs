/*
 * Supplies the developer menu with one top-level "ObleVio" entry whose submenu has a single item
 * that opens the tree demo dialog through the dialog manager passed to the constructor.
 */
using Zenranix.Modeler.Main;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Dialogs;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View
{
    [Service]
    public class ObleVioDevMenuProvider : IDevMenuProvider
    {
        private readonly IDialogManager dialogManager;

        public ObleVioDevMenuProvider(IDialogManager dialogManager)
        {
            this.dialogManager = dialogManager;
        }

        public IEnumerable<ToolStripItem> CreateItems()
        {
            // ToArray runs the lazy sub-item iterator so the constructor gets a finished array,
            // and each call builds new item objects; the null image gives the entry no icon.
            yield return new ToolStripMenuItem("ObleVio", null, CreateSubItems().ToArray());
        }

        private IEnumerable<ToolStripItem> CreateSubItems()
        {
            yield return DevMenuPlugin.CreateItem("Show tree demo dialog", Keys.None, () => dialogManager.ShowEtoDialog(new StaticAssistTreeDemoDialog()));
        }
    }
}
