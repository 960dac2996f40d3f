/*
 * Demonstrates a two-column table whose right column holds as many Remove me buttons as
 * extraControls counts when CollectControls runs. The left button raises the count and each Remove
 * me button lowers it.
 */
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.UIFramework.Test
{
    class UIFrameworkTablesDemo : DefaultFormSpec
    {
        public override string Title => Localizations.NotI18n("UIFramework Tables Demo");

        private int extraControls = 1;

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var table = grp.AddTable();
            var col1 = table.AddColumn(ColumnWidth.Absolute(150)).AddGroupBox(Localizations.NotI18n("Col 1"));
            col1.AddButton(Localizations.NotI18n("Add a control"), ()=> extraControls++);

            var col2 = table.AddColumn(ColumnWidth.AutoExpand).AddGroupBox(Localizations.NotI18n("Col2"));
            // A count of zero or less adds no buttons.
            for (var i = 0; i < extraControls; i++)
            {
                col2.AddButton(Localizations.NotI18n("Remove me"), ()=> extraControls--);
            }
        }
    }
}
