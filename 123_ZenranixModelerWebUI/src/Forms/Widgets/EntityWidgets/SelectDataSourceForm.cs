/*
 * Dialog titled "Select Data Source" that shows only the data-source controls of the edited entity
 * widget.
 */
using System;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets
{
    internal class SelectDataSourceForm<TWidget> : EntityWidgetForm<TWidget, EntityWidgetView<TWidget>>
		where TWidget : EntityWidget
    {
        public SelectDataSourceForm(EntityWidgetView<TWidget> view)
            : base(view)
        {
        }

        public override String Title
        {
            get { return "Select Data Source"; }
        }

        /// <summary>
        /// The uiForm argument is not used; only the data-source group is filled.
        /// </summary>
        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            CollectDataSourceControls(grp);
        }
    }
}
