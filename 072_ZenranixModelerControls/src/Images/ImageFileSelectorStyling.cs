/*
 * Registers the Eto styles the image file selector applies by name. Each handler runs on controls
 * of its generic type that are given the matching style name. Every name is built by joining a
 * shared prefix, so the preview styles resolve to names such as
 * ImageFileSelectorImagePreviewLayoutStyle.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Controls.Images
{
    [StylesInitializer(int.MaxValue)]
    internal static class ImageFileSelectorStyling
    {
        private const string IMAGE_FILE_SELECTOR_PREFIX = "ImageFileSelector";
        internal const string IMAGE_FILE_SELECTOR_PANEL_STYLE = IMAGE_FILE_SELECTOR_PREFIX + "PanelStyle";
        internal const string IMAGE_FILE_SELECTOR_BITMAP_BUTTONS_LAYOUT_STYLE = IMAGE_FILE_SELECTOR_PREFIX + "BitmapButtonsLayoutStyle";
        internal const string IMAGE_FILE_SELECTOR_BUTTONS_LAYOUT_STYLE = IMAGE_FILE_SELECTOR_PREFIX + "ButtonsLayoutStyle";
        internal const string IMAGE_FILE_SELECTOR_SELECT_IMAGE_BUTTON_PANEL_STYLE = IMAGE_FILE_SELECTOR_PREFIX + "SelectImageButtonPanelStyle";
        internal const string IMAGE_FILE_SELECTOR_CONTENT_LAYOUT_STYLE = IMAGE_FILE_SELECTOR_PREFIX + "ContentLayoutStyle";
        internal const string IMAGE_FILE_SELECTOR_LABEL_STYLE = IMAGE_FILE_SELECTOR_PREFIX + "LabelStyle";

        private const string IMAGE_FILE_SELECTOR_IMAGE_PREVIEW_PREFIX = IMAGE_FILE_SELECTOR_PREFIX + "ImagePreview";
        internal const string IMAGE_FILE_SELECTOR_IMAGE_PREVIEW_LAYOUT_STYLE = IMAGE_FILE_SELECTOR_IMAGE_PREVIEW_PREFIX + "LayoutStyle";
        internal const string IMAGE_FILE_SELECTOR_IMAGE_PREVIEW_EMPTY_PANEL_STYLE = IMAGE_FILE_SELECTOR_IMAGE_PREVIEW_PREFIX + "EmptyPanelStyle";

        public static void Init()
        {
            // 4-pixel padding on all sides leaves a frame of this colour around the image or
            // placeholder; the selector also binds this layout's BackgroundColor to the view
            // model.
            Style.Add<StackLayout>(IMAGE_FILE_SELECTOR_IMAGE_PREVIEW_LAYOUT_STYLE, stackLayout =>
            {
                stackLayout.Padding = new Padding(4);
                stackLayout.BackgroundColor = ColorScheme.Controls.ImageSelector.ImageBackground;
            });
            // Style for the placeholder shown while no image is loaded; its own colour marks the
            // empty preview inside the padded frame.
            Style.Add<Panel>(IMAGE_FILE_SELECTOR_IMAGE_PREVIEW_EMPTY_PANEL_STYLE, panel =>
            {
                panel.BackgroundColor = ColorScheme.Controls.ImageSelector.ImageBackgroundEmpty;
            });
            Style.Add<StackLayout>(IMAGE_FILE_SELECTOR_PANEL_STYLE, stackLayout =>
            {
                stackLayout.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            });
            // Horizontal row holding the select container and the remove button, which the
            // selector places to the right of the expanding spacer.
            Style.Add<StackLayout>(IMAGE_FILE_SELECTOR_BUTTONS_LAYOUT_STYLE, stackLayout =>
            {
                stackLayout.HorizontalContentAlignment = HorizontalAlignment.Stretch;
                stackLayout.Orientation = Orientation.Horizontal;
            });
            Style.Add<StackLayout>(IMAGE_FILE_SELECTOR_BITMAP_BUTTONS_LAYOUT_STYLE, stackLayout =>
            {
                stackLayout.Orientation = Orientation.Horizontal;
            });
            // Outer vertical layout: 4 pixels separate the preview-and-buttons row from the
            // requirements label, and Stretch lets both take the full width.
            Style.Add<StackLayout>(IMAGE_FILE_SELECTOR_CONTENT_LAYOUT_STYLE, stackLayout =>
            {
                stackLayout.Orientation = Orientation.Vertical;
                stackLayout.HorizontalContentAlignment = HorizontalAlignment.Stretch;
                stackLayout.Spacing = 4;
            });
            // Padding(6, 0) adds 6 pixels left and right of the select button and none above or
            // below.
            Style.Add<Panel>(IMAGE_FILE_SELECTOR_SELECT_IMAGE_BUTTON_PANEL_STYLE, panel =>
            {
                panel.Padding = new Padding(6, 0);
            });
            Style.Add<Label>(IMAGE_FILE_SELECTOR_LABEL_STYLE, label =>
            {
                label.TextColor = ColorScheme.Text.Default;
            });
        }
    }
}
