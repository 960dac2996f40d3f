/*
 * Turns a reference set selector into the same web combo box custom widget, with a list of keyed
 * property items and unkeyed Result checks. The options data source is worked out once and shared
 * by the data source item and the caption items' condition. PostConvert then replaces the new
 * widget's label with a text in the project's active language. That text comes from the data
 * source entity's name.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ReferenceSetSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Variables;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;
using Zenranix.Modeler.WebUI.WidgetPackages;
using Zenranix.ModelSDK.Client;
using Text = Zenranix.Modeler.Texts.Text;

namespace Zenranix.Modeler.WebUI.Util.WidgetConverter
{
    [Service]
    public class ReferenceSetSelectorConverter : WidgetConverterBase<ReferenceSetSelector>
    {
        public ReferenceSetSelectorConverter(IWidgetPackageManager widgetPackageManager) : base(widgetPackageManager)
        {
        }

        public override SupportedPlatform Platform => SupportedPlatform.Web;
        public override string MinimumVersion => "0.9.0";
        public override string TargetWidgetName => "Combo box";
        public override string TargetWidgetId => "com.zenranix.widget.web.combobox.Combobox";

        public override IList<ConversionMapItem<ReferenceSetSelector>> GetItemMap(ReferenceSetSelector sourceWidget, CustomWidget targetWidget)
        {
            // This is computed once, outside the lambdas, so the map item and the caption
            // condition both close over the same value.
            var targetDataSource = ComboBoxConverterHelper.GetSourceAssociationDataSource(sourceWidget);

            var itemMap = new List<ConversionMapItem<ReferenceSetSelector>>
            {
                new ConversionMapItem<ReferenceSetSelector>("optionsSourceAssociationDataSource",
                    _ => targetDataSource)
            };
            
            itemMap.Add(
                new ConversionMapItem<ReferenceSetSelector>("attributeAssociation",
                    w => TargetOfVariable.From(((ReferenceSetSource)w.DataSource).SourceVariable, w.EntityPathWithContext))
            );

            itemMap.Add(new ConversionMapItem<ReferenceSetSelector>("onChangeEvent",
                w => w.OnChangeAction));
            
            // A single ConstrainedBy entry is enough to produce the failure, and an empty
            // collection passes.
            itemMap.Add(
                new ConversionMapItem<ReferenceSetSelector>(w => w.ConstrainedBy.Any() ? Result.Failure("Constrained by is not supported") : Result.Success())
            );
            
            itemMap.Add(
                new ConversionMapItem<ReferenceSetSelector>(
                    _ => Result.Failure(
                        "Only the properties which are applicable to the combo box will be converted from the reference set selector"))
            );
            
            // First() throws if Columns is empty. Captions use only the first column's attribute
            // path and formatting, and any further columns are ignored.
            var gridColumn = sourceWidget.Columns.First();
            itemMap.AddRange(ComboBoxConverterHelper.GetCaptionConversionMapItems<ReferenceSetSelector>(
                (ReferenceSetSource)sourceWidget.DataSource, gridColumn.AttributePath, gridColumn.FormattingInfo, _ => targetDataSource != null));
            
            return itemMap;
        }

        public override IReadOnlyDictionary<string, string> DesignItemMap => null;

        public override void PostConvert(Widget sourceWidget, CustomWidget newWidget)
        {
            var referenceSetSelector = (ReferenceSetSelector)sourceWidget;
            var projectLanguage = referenceSetSelector.GetProject().Settings.LanguageSettings.ActiveLanguage.Code;
            // If the data source has no EntityId, the whole ?. chain yields null and the text
            // falls back to "Label".
            newWidget.LabelTemplate = new ClientTemplate(referenceSetSelector).WithTemplate(
                new Text(newWidget, projectLanguage,
                    referenceSetSelector.DataSource.EntityId?.Name.DeCamelCase() ?? "Label"));
        }
    }
}
