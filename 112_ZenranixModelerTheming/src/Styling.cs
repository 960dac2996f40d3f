using Eto;
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Theming
{
    /// <summary>
    /// Uses the default priority, so Init runs after every initializer with a lower priority.
    /// </summary>
    [StylesInitializer]
    public static class Styling
    {
        // The size that will be used for default icons with no control size overwrites of the width and height in GridColumn constructor.
        public static readonly int DEFAULT_ICON_SIZE = IconSize.Normal.ToSize().Width;
        /// <summary>
        /// Only ImageViews whose Style is set to this name get the icon-sized style below.
        /// </summary>
        public const string DEFAULT_ICON_SIZE_STYLE = "DefaultIconSizeStyle";
        public const int DEFAULT_CONTROL_HEIGHT = 24;
        public const double DISABLED_CONTROL_OPACITY = 0.5;
        public const int DEFAULT_BUTTON_WIDTH = 75;
        /// <summary>
        /// Tied to the control height, so buttons line up with other 24px controls.
        /// </summary>
        public const int DEFAULT_BUTTON_HEIGHT = DEFAULT_CONTROL_HEIGHT;
        public const int DEFAULT_MARGIN = 6;
        /* Represents the height of the ObleVio that shows up for a static option. */
        public const int OBLEVIO_STATIC_ASSIST_TREE_HEIGHT = 400;
        /* Can be used in places where Eto wants a integer value. For example `control.Size = new Size(-1, -1)` */
        public const int ETO_SIZE_TO_CONTENT = -1;
        public const float LEGACY_BODY_FONT_SIZE = 8.25f; // From the older theme.
        public const float LEGACY_HEADING_FONT_SIZE = 12.375f; // From the older theme.
        public const float LEGACY_TITLE_FONT_SIZE = 18f; // From the older theme.
        public const int LEGACY_SPACING_INCREASE = 12; // From the older theme.
        /// <summary>
        /// The three label font sizes stay 0 until assigned from within this assembly.
        /// </summary>
        public static float LabelBodyFontSize { get; internal set; } 
        public static float LabelHeadingFontSize { get; internal set; }
        public static float LabelTitleFontSize { get; internal set; }
        public static float ControlMarginScaleFactor { get; internal set; } = 1f; // No scaling by default - can be changed for a desired effect.
        public static Font? GridFontRegular { get; internal set; }
        public static Font? GridFontBold { get; internal set; }

        /// <summary>
        /// Called through reflection by StylesInitializerAttribute.Initialize. Styles registered
        /// with a null name apply to every control of that type.
        /// </summary>
        public static void Init()
        { 
            // set `Size` to `-1` to dynamically set the size 
            Style.Add<DropDown>(null, dropDown => dropDown.Size = new Size(-1, 24));
            Style.Add<ImageView>(DEFAULT_ICON_SIZE_STYLE, imageView => imageView.Size = new Size(DEFAULT_ICON_SIZE, DEFAULT_ICON_SIZE));
            // A single registration covers all Scrollable controls, so individual instances need
            // no border setting.
            Style.Add<Scrollable>(null, scrollable => scrollable.Border = BorderType.None); // we need to set this only once
            Style.Add<Spinner>(null, spinner =>
            {
                spinner.Size = new Size(25, 25);
                // Every Spinner is forced to 25x25 and enabled when styled, overriding its earlier
                // Enabled value.
                spinner.Enabled = true;
            });
        }
    }
}
