/*
 * Supplies the shared converter base with the identity of the web "Combo box" widget (version
 * 1.5.0 or later) and the rules for filling its properties from a DropDown. Each rule pairs a
 * target property name with a function that reads the value from the source widget, and no design
 * property mapping is given.
 */
using System.Collections.Generic;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.DropDowns;
using Zenranix.Modeler.WebUI.WidgetPackages;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Util.WidgetConverter;

[Service]
public class DropDownConverter(IWidgetPackageManager widgetPackageManager)
    : WidgetConverterBase<DropDown>(widgetPackageManager) 
{
    public override Zenranix.ModelSDK.Client.SupportedPlatform Platform => Zenranix.ModelSDK.Client.SupportedPlatform.Web;
    public override string MinimumVersion => "1.5.0";
    public override string TargetWidgetName => "Combo box";
    public override string TargetWidgetId => "com.zenranix.widget.web.combobox.Combobox";
    
    /// <summary>
    /// The options source is fixed to "enumeration", and readOnlyStyle is "bordered" only when
    /// IsReadOnlyStyleControl returns true, otherwise "text". The last two entries have no property
    /// name and only call helper functions on the widget.
    /// </summary>
    private readonly IList<ConversionMapItem<DropDown>> itemMap 
        = new List<ConversionMapItem<DropDown>>
        {
            new("optionsSourceType", _ => "enumeration"),
            new("attributeEnumeration", w => w.SourceTarget),
            new("onChangeEvent", w => w.OnChangeAction),
            new("onEnterEvent", w => w.OnEnterAction),
            new("onLeaveEvent", w => w.OnLeaveAction),
            new("ariaRequired", w => w.AriaRequired),
            new("emptyOptionText", w => w.EmptyOptionCaptionText),
            new("Label", w => w.LabelTemplate),
            new("readOnlyStyle", 
                w => w.IsReadOnlyStyleControl() ? "bordered" : "text"),
            new(ComboBoxConverterHelper.ScreenReaderLabelWarning),
            new(w => ComboBoxConverterHelper.ValidationWarning(w.Validation))
        };

    public override IList<ConversionMapItem<DropDown>> ItemMap => this.itemMap;
    /// <summary>
    /// Null here, unlike the image converter, which maps design property names.
    /// </summary>
    public override IReadOnlyDictionary<string, string> DesignItemMap => null;
}
