// The "Select data source..." dialog of a custom widget's data source property (CustomWidgetView), written from its
// caller: the data source kinds the value allows and the settings of the chosen one, as an entity widget's data
// source group shows them (EntityWidgetForm); OK gives the value the chosen source.
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets
{
    public static class WidgetDataSourceFormPart
    {
        public class WidgetDataSourceFormSpec : DefaultFormSpec
        {
            private readonly string caption;
            private readonly WidgetValue value;
            private readonly DataSource[] dataSources;
            private DataSource dataSource;

            public WidgetDataSourceFormSpec(string caption, WidgetValue value)
            {
                this.caption = caption;
                this.value = value;
                // One candidate per allowed kind, so switching kinds keeps each one's settings until
                // OK; the value's own source stands for its kind.
                dataSources = value.GetAllowedDataSources()
                    .Select(type => value.DataSource?.GetType() == type ? value.DataSource : DataSource.FromType(value, type))
                    .ToArray();
                dataSource = value.DataSource ?? dataSources.First();
            }

            public override string Title => caption;

            public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
            {
                grp.AddRadioButtons("Type", dataSources, ds => Description.Type(ds, false)).Get(() => dataSource).Set(ds => dataSource = ds);
                dataSource.CollectControls(grp);
            }

            public override bool OnOKPressed()
            {
                value.DataSource = dataSource;
                return true;
            }
        }
    }
}
