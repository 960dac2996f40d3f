/*
 * Describes how a StaticImageViewer is converted into the web Image widget identified by
 * TargetWidgetId. ItemMap pairs each target property key with a value read from the source viewer,
 * and some entries add a validator or a predicate. DesignItemMap pairs design property names with
 * target labels. The base class resolves the target type and checks its version, and the
 * conversion itself runs through ConverterTask.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ImageViewers;
using Zenranix.Modeler.WebUI.Forms.Widgets.StaticImageViewers;
using Zenranix.Modeler.WebUI.WidgetPackages;
using Zenranix.ModelSDK.Client;

namespace Zenranix.Modeler.WebUI.Util.WidgetConverter
{
    [Service]
    public class StaticImageViewerConverter : WidgetConverterBase<StaticImageViewer>
    {
        /// <summary>
        /// The height and width entries take a fourth predicate that is true only when their unit
        /// is not Auto. Their null validator is cast so the compiler can choose between the
        /// constructor overloads.
        /// </summary>
        private static readonly IList<ConversionMapItem<StaticImageViewer>> itemMap = new List<ConversionMapItem<StaticImageViewer>>()
        {
            new("height", w => w.Height, (Func<StaticImageViewer, IList<Result>>)null, w => w.HeightUnit != ImageSizeUnit.Auto),
            new("heightUnit", w => ObjectUtil.ToLowerString(w.HeightUnit),
                w => w.HeightUnit != ImageSizeUnit.Percentage ? Result.Success() : Result.Failure("Height unit 'Percentage' is not supported")),
            new("width", w => w.Width, (Func<StaticImageViewer, IList<Result>>)null, w => w.WidthUnit != ImageSizeUnit.Auto),
            new("widthUnit", w => ObjectUtil.ToLowerString(w.WidthUnit)),
            new("onClick", w => w.Action),
            new("imageObject", w => w.ImageId),
            new("datasource", _ => "image"),
            new("responsive", w => ObjectUtil.ToLowerString(w.Responsive)),
            new("alternativeText", w => w.AlternativeText)
        };

        /// <summary>
        /// Keys are source design property names and values are the matching target labels, for
        /// example "Fit" maps to "Image fit".
        /// </summary>
        private static readonly Dictionary<string, string> designItemMap = new Dictionary<string, string>()
        {
            { "Fit", "Image fit" },
            { "Center", "Center image" },
            { "Style", "Image style" }
        };

        public StaticImageViewerConverter(IWidgetPackageManager widgetPackageManager) : base(widgetPackageManager)
        {
        }

        public override SupportedPlatform Platform { get => SupportedPlatform.Web; }
        /// <summary>
        /// The installed target type's version must be at least this value for IsTargetVersionValid
        /// to return true.
        /// </summary>
        public override string MinimumVersion { get => "1.2.0"; }
        public override string TargetWidgetName { get => "Image"; }
        public override string TargetWidgetId { get => "com.zenranix.widget.web.image.Image"; }
        public override IList<ConversionMapItem<StaticImageViewer>> ItemMap { get => itemMap; }
        public override IReadOnlyDictionary<string, string> DesignItemMap { get => designItemMap; }
    }
}
