/*
 * One-time conversion that, for each form, sets the Name of every control bar item, tab page and
 * grid column to the value NamedElementUtil.GetUniqueName returns for it. The three kinds are
 * handled in separate passes per form: control bar items first, then tab pages, then grid columns.
 */
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.TabContainers;

namespace Zenranix.Modeler.WebUI.Forms.ControlBars
{
    internal class SeleniumConversion : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "SeleniumConversion"; }
        }

        public override void Convert(IProject project)
        {
            foreach (var form in project.GetAllStorageObjects<FormBase>())
            {
                foreach (var controlBarItem in form.GetAllStorageObjects<ControlBarItem>())
                {
                    controlBarItem.Name = NamedElementUtil.GetUniqueName(controlBarItem);
                }

                foreach (var page in form.GetAllStorageObjects<TabPage>())
                {
                    page.Name = NamedElementUtil.GetUniqueName(page);
                }

                foreach (var gridColumn in form.GetAllStorageObjects<GridColumn>())
                {
                    gridColumn.Name = NamedElementUtil.GetUniqueName(gridColumn);
                }
            }
        }
    }
}
