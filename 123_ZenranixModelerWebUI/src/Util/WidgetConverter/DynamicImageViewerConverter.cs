/*
 * Maps a DynamicImageViewer onto the web "Image" widget (version 1.2.0 or later) through a static
 * list of property mappings and a table of design property names. Some mappings carry a check that
 * yields a Result failure when a setting cannot be converted. Examples are a percentage height, or
 * an on-click action that passes an entity path with steps, which is tested by
 * DynamicImageViewerExtensions.
 */
using System.Collections.Generic;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ImageViewers;
using Zenranix.Modeler.WebUI.WidgetPackages;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Util.WidgetConverter;

[Service]
public class DynamicImageViewerConverter(IWidgetPackageManager widgetPackageManager)
    : WidgetConverterBase<DynamicImageViewer>(widgetPackageManager)
{
    public override Zenranix.ModelSDK.Client.SupportedPlatform Platform => Zenranix.ModelSDK.Client.SupportedPlatform.Web;
    public override string MinimumVersion => "1.2.0";
    public override string TargetWidgetName => "Image";
    public override string TargetWidgetId => "com.zenranix.widget.web.image.Image";

    public override IList<ConversionMapItem<DynamicImageViewer>> ItemMap => itemMap;
    public override IReadOnlyDictionary<string, string> DesignItemMap => designItemMap;

    /// <summary>
    /// Height and width pass null for the Result check and instead pass a predicate that is false
    /// when their unit is Auto. Only the height unit rejects Percentage, and the width unit has no
    /// check. The onClick check inspects microflow, nanoflow and open-page actions through
    /// CheckOverAssociationParameter, and any other action, null included, succeeds. onClickType is
    /// "enlarge" when OnClickEnlarge is set, else "action", and datasource is always "image".
    /// </summary>
    private static readonly IList<ConversionMapItem<DynamicImageViewer>> itemMap = new List<ConversionMapItem<DynamicImageViewer>>
    {
        new ConversionMapItem<DynamicImageViewer>(
            "height", 
            w => w.Height,
            null,
            w => w.HeightUnit != ImageSizeUnit.Auto),
        new ConversionMapItem<DynamicImageViewer>(
            "heightUnit", 
            w => w.HeightUnit.ToLowerString(), 
            w => w.HeightUnit != ImageSizeUnit.Percentage
                ? Result.Success()
                : Result.Failure("Height unit 'Percentage' is not supported")),
        new ConversionMapItem<DynamicImageViewer>(
            "width", 
            w => w.Width,
            null,
            w => w.WidthUnit != ImageSizeUnit.Auto),
        new ConversionMapItem<DynamicImageViewer>(
            "widthUnit", 
            w => w.WidthUnit.ToLowerString()),
        new ConversionMapItem<DynamicImageViewer>("onClick", 
            w => w.Action, 
            w => w.Action switch
            {
                CallMicroflowClientAction a => w.CheckOverAssociationParameter(a.MicroflowSettings),
                CallNanoflowClientAction a => w.CheckOverAssociationParameter(a),
                OpenPageClientAction a => w.CheckOverAssociationParameter(a.PageSettings),
                _ => Result.Success()
            }),
        new ConversionMapItem<DynamicImageViewer>(
            "onClickType", 
            w => w.OnClickEnlarge ? "enlarge" : "action"),
        new ConversionMapItem<DynamicImageViewer>(
            "imageObject", 
            w => w.EntityPath),
        new ConversionMapItem<DynamicImageViewer>(
            "defaultImageDynamic", 
            w => w.DefaultImageId),
        new ConversionMapItem<DynamicImageViewer>(
            "datasource", 
            _ => "image"),
        new ConversionMapItem<DynamicImageViewer>(
            "responsive", 
            w => w.Responsive.ToLowerString()),
        new ConversionMapItem<DynamicImageViewer>(
            "alternativeText", 
            w => w.AlternativeText),
        new ConversionMapItem<DynamicImageViewer>(
            "displayAs", 
            w => w.ShowAsThumbnail ? "thumbnail" : "fullImage")
    };

    /// <summary>
    /// Pairs the design property names Fit, Center and Style with Image fit, Center image and Image
    /// style.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, string> designItemMap
        = new Dictionary<string, string>
        {
            { "Fit", "Image fit" },
            { "Center", "Center image" },
            { "Style", "Image style" }
        };
}
