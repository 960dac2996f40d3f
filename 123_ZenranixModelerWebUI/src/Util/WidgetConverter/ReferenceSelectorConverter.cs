/*
 * Turns a reference selector into a web combo box custom widget by building a list of conversion
 * map items. Items with a key give the value for that named combo box property, computed from the
 * source widget. Items built only from a function return a Result, and a failure carries a message
 * about a setting the combo box cannot take over. ComboBoxConverterHelper supplies the data
 * source, screen-reader, validation and caption items.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Variables;
using Zenranix.Modeler.WebUI.WidgetPackages;
using Zenranix.ModelSDK.Client;

namespace Zenranix.Modeler.WebUI.Util.WidgetConverter
{
    [Service]
    public class ReferenceSelectorConverter : WidgetConverterBase<ReferenceSelector>
    {
        public ReferenceSelectorConverter(IWidgetPackageManager widgetPackageManager) : base(widgetPackageManager)
        {
        }

        public override SupportedPlatform Platform => SupportedPlatform.Web;
        public override string MinimumVersion => "1.5.0";
        public override string TargetWidgetName => "Combo box";
        public override string TargetWidgetId => "com.zenranix.widget.web.combobox.Combobox";

        public override IList<ConversionMapItem<ReferenceSelector>> GetItemMap(ReferenceSelector sourceWidget, CustomWidget targetWidget)
        {
            var itemMap = new List<ConversionMapItem<ReferenceSelector>>
            {
                new ConversionMapItem<ReferenceSelector>("optionsSourceAssociationDataSource", 
                    ComboBoxConverterHelper.GetSourceAssociationDataSource)
            };

            itemMap.Add(
                new ConversionMapItem<ReferenceSelector>("attributeAssociation",
                    w => TargetOfVariable.From(w.SourceVariable, w.AttributePath?.EntityPath))
            );
            
            // No target property here. A selector with no page set passes, while any set PageId
            // yields the "Go to page is not supported" failure.
            itemMap.Add(
                new ConversionMapItem<ReferenceSelector>(w =>
                    w.GotoPageSettings.PageId == null
                        ? Result.Success()
                        : Result.Failure("Go to page is not supported"))
            );
            
            itemMap.Add(new ConversionMapItem<ReferenceSelector>("onChangeEvent",
                w => w.OnChangeAction));
            
            itemMap.Add(
                new ConversionMapItem<ReferenceSelector>("emptyOptionText",
                    w => w.EmptyOptionCaptionText)
            );
            
            itemMap.Add(
                new ConversionMapItem<ReferenceSelector>("Label",
                    w => w.LabelTemplate)
            );
            
            // The combo box property takes a string: a read-only style control maps to "bordered"
            // and anything else maps to "text".
            itemMap.Add(
                new ConversionMapItem<ReferenceSelector>("readOnlyStyle",
                    w => w.IsReadOnlyStyleControl() ? "bordered" : "text")
            );
            
            itemMap.Add(
                new ConversionMapItem<ReferenceSelector>(ComboBoxConverterHelper.ScreenReaderLabelWarning)
            );
            
            itemMap.Add(
                new ConversionMapItem<ReferenceSelector>(w => ComboBoxConverterHelper.ValidationWarning(w.Validation))
            );
            
            // The caption items read the selector's own attribute path and formatting. The last
            // argument is null, whereas the reference set converter passes a check on its data
            // source there.
            itemMap.AddRange(ComboBoxConverterHelper.GetCaptionConversionMapItems<ReferenceSelector>(sourceWidget, sourceWidget.AttributePath, sourceWidget.FormattingInfo, null));
            
            return itemMap;
        }

        public override IReadOnlyDictionary<string, string> DesignItemMap => null;
    }
}
