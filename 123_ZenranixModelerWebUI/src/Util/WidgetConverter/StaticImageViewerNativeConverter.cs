/*
 * Describes the native counterpart of the web image conversion, targeting the native Image widget
 * in the named module. Its map has no size entries. It adds accessibility fields instead, and it
 * supplies no design map.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.StaticImageViewers;
using Zenranix.Modeler.WebUI.WidgetPackages;
using Zenranix.ModelSDK.Client;

namespace Zenranix.Modeler.WebUI.Util.WidgetConverter
{
    [Service]
    public class StaticImageViewerNativeConverter : WidgetConverterBase<StaticImageViewer>
    {
        /// <summary>
        /// No entry has a validator. The accessibility values are read through null-conditional
        /// access, so a viewer without NativeAccessibilitySettings maps "accessible" to "no" and
        /// both screen-reader keys to null.
        /// </summary>
        private static readonly IList<ConversionMapItem<StaticImageViewer>> itemMap = new List<ConversionMapItem<StaticImageViewer>>()
        {
            new("onClick", s => s.Action),
            new("imageObject", w => w.ImageId),
            new("datasource", _ => "image"),
            new("accessible", w => w.NativeAccessibilitySettings == null ? "no" : "yes"),
            new("screenReaderCaption", w => w.NativeAccessibilitySettings?.ScreenReaderTitle),
            new("screenReaderHint", w => w.NativeAccessibilitySettings?.ScreenReaderDescription)
        };

        public StaticImageViewerNativeConverter(IWidgetPackageManager widgetPackageManager) : base(widgetPackageManager)
        {
        }

        public override SupportedPlatform Platform { get => SupportedPlatform.Native; }
        public override string MinimumVersion { get => "1.1.0"; }
        public override string TargetWidgetName { get => "Image"; }
        public override string ModuleName { get => "Native Mobile Resources"; }
        public override string TargetWidgetId { get => "com.zenranix.widget.native.image.Image"; }
        public override IList<ConversionMapItem<StaticImageViewer>> ItemMap { get => itemMap; }
        /// <summary>
        /// This returns null instead of an empty map, so no design properties are paired for this
        /// converter.
        /// </summary>
        public override IReadOnlyDictionary<string, string> DesignItemMap { get => null; }
    }
}
