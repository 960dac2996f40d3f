/*
 * Two converters that describe how a built-in widget is turned into a pluggable widget. Each one
 * gives the target widget's id and name, its platform, the minimum version, and a list of
 * conversion map items. Each item pairs a target property key with a selector that reads the
 * source widget, and some items also carry a validation check. The native image viewer converter
 * uses one fixed map. The reference set selector converter builds a new map for each source
 * widget: fixed entries first, then the constraint warning and data source entries, then the
 * caption entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ImageViewers;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Variables;
using Zenranix.Modeler.WebUI.WidgetPackages;
using Zenranix.ModelSDK.Client;
using Zenranix.Modeler.DomainModels.Paths;

namespace Zenranix.Modeler.WebUI.Util.WidgetConverter
{
    [Service]
    public class DynamicImageViewerNativeConverter : WidgetConverterBase<DynamicImageViewer>
    {
        public DynamicImageViewerNativeConverter(IWidgetPackageManager widgetPackageManager) : base(widgetPackageManager) {}

        /// <summary>
        /// Built once and shared by every instance, so no entry may depend on a particular source
        /// widget outside its own lambdas. For both unit entries, any unit other than Auto is
        /// written as "points".
        /// </summary>
        private static readonly IList<ConversionMapItem<DynamicImageViewer>> itemMap = new List<ConversionMapItem<DynamicImageViewer>>
        {
            new ConversionMapItem<DynamicImageViewer>("customHeight", w => w.Height),
            new ConversionMapItem<DynamicImageViewer>("heightUnit", w => w.HeightUnit == ImageViewerSizeUnitType.Auto ? "auto" : "points"),
            new ConversionMapItem<DynamicImageViewer>("customWidth", w => w.Width),
            new ConversionMapItem<DynamicImageViewer>("widthUnit", w => w.WidthUnit == ImageViewerSizeUnitType.Auto ? "auto" : "points"),
            new ConversionMapItem<DynamicImageViewer>("onClick", w => w.Action, w => w.Action switch
            {
                CallMicroflowClientAction call => w.CheckOverAssociationParameter(call.MicroflowSettings),
                CallNanoflowClientAction call => w.CheckOverAssociationParameter(call),
                OpenPageClientAction call => w.CheckOverAssociationParameter(call.PageSettings),
                _ => Result.Success()
            }, null),
            new ConversionMapItem<DynamicImageViewer>("onClickType", w => "action"),
            new ConversionMapItem<DynamicImageViewer>("imageObject", w => w.EntityPath),
            new ConversionMapItem<DynamicImageViewer>("defaultImageDynamic", w => w.DefaultImageId),
            new ConversionMapItem<DynamicImageViewer>("datasource", _ => "image"),
            new ConversionMapItem<DynamicImageViewer>("accessible", w => w.NativeAccessibilitySettings == null ? "no" : "yes"),
            new ConversionMapItem<DynamicImageViewer>("screenReaderCaption", w => w.NativeAccessibilitySettings?.ScreenReaderTitle),
            new ConversionMapItem<DynamicImageViewer>("screenReaderHint", w => w.NativeAccessibilitySettings?.ScreenReaderDescription)
        };
        public override SupportedPlatform Platform => SupportedPlatform.Native;
        public override string MinimumVersion => "1.1.0";
        public override string TargetWidgetName => "Image";
        public override string ModuleName => "Native Mobile Resources";
        public override string TargetWidgetId => "com.zenranix.widget.native.image.Image";
        public override IList<ConversionMapItem<DynamicImageViewer>> ItemMap => itemMap;
        /// <summary>
        /// Returns null, so this converter supplies no design item map.
        /// </summary>
        public override IReadOnlyDictionary<string, string>? DesignItemMap => null;
    }

    [Service]
    public class InputReferenceSetSelectorConverter : WidgetConverterBase<InputReferenceSetSelector>
    {
        public InputReferenceSetSelectorConverter(IWidgetPackageManager widgetPackageManager) : base(widgetPackageManager) {}

        public override SupportedPlatform Platform => SupportedPlatform.Web;
        public override string MinimumVersion => "1.5.0";
        public override string TargetWidgetName => "Combo box";
        public override string TargetWidgetId => "com.zenranix.widget.web.combobox.Combobox";

        /// <summary>
        /// Built on every call because the constraint warnings, the data source and the caption
        /// items depend on this particular source widget.
        /// </summary>
        public override IList<ConversionMapItem<InputReferenceSetSelector>> GetItemMap(InputReferenceSetSelector sourceWidget, CustomWidget targetWidget)
        {
            var items = new List<ConversionMapItem<InputReferenceSetSelector>>
            {
                new ConversionMapItem<InputReferenceSetSelector>("attributeAssociation", w => TargetOfVariable.From(w.SourceVariable, w.AttributePath?.EntityPath)),
                new ConversionMapItem<InputReferenceSetSelector>("optionsSourceAssociationCaptionAttribute", w => w.AttributePath != null
                    ? new AttributePath(w.AttributePath.AttributeId)
                    : null),
                new ConversionMapItem<InputReferenceSetSelector>("onChangeEvent", w => w.OnChangeAction),
                new ConversionMapItem<InputReferenceSetSelector>("Label", w => w.LabelTemplate),
                new ConversionMapItem<InputReferenceSetSelector>("readOnlyStyle", w => w.IsReadOnlyStyleControl() ? "bordered" : "text"),
                new ConversionMapItem<InputReferenceSetSelector>(ComboBoxConverterHelper.ScreenReaderLabelWarning)
            };
            // Appended after the fixed entries, so the warning and data source items come before
            // the caption items.
            items.AddRange(CheckSelectorSourceConstrainedBy(sourceWidget));
            items.AddRange(ComboBoxConverterHelper.GetCaptionConversionMapItems<InputReferenceSetSelector>(sourceWidget, sourceWidget.AttributePath));
            return items;
        }

        public static IList<ConversionMapItem<InputReferenceSetSelector>> CheckSelectorSourceConstrainedBy(InputReferenceSetSelector w)
        {
            // The constraint check runs now, when the map is built. The closures below capture
            // this list and w, so they reflect the widget passed here, not the one later handed to
            // their discarded lambda parameter.
            var warnings = new List<Result>();
            // Only a database source with at least one constraint adds a warning. For example, a
            // source with two constraints adds one failure, while any other source type, or no
            // source, leaves the list empty.
            if (w.SelectorSource is SelectorDatabaseSource xpathSource && xpathSource.ConstrainedBy.Any())
                warnings.Add(Result.Failure((LocalizableString) "Constrained by is not supported"));

            // Holds one warning-only item and the data source item, which casts w to SelectorBase.
            return new List<ConversionMapItem<InputReferenceSetSelector>>
            {
                new ConversionMapItem<InputReferenceSetSelector>(_ => warnings),
                new ConversionMapItem<InputReferenceSetSelector>("optionsSourceAssociationDataSource", _ => ComboBoxConverterHelper.GetSourceAssociationDataSource((SelectorBase) w))
            };
        }

        /// <summary>
        /// Returns null, so this converter supplies no design item map.
        /// </summary>
        public override IReadOnlyDictionary<string, string>? DesignItemMap => null;
    }
}
