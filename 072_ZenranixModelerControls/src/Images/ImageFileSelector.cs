/*
 * Builds an image picker whose visible state all comes from an ImageFileSelectorViewModel set as
 * DataContext: a preview area, a select button, a remove button and a requirements label. The
 * constructor assembles a vertical layout. It holds a horizontal row (preview, a stretching
 * spacer, then the buttons) with the label below. Each factory method returns controls that bind
 * to the view model rather than hold values. Picking a file writes the path into the view model
 * through a two-way binding, and the view model's properties then drive the preview's image, size,
 * visibility and background.
 */
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Images
{
    public class ImageFileSelector : Panel
    {
        private readonly IDialogs dialogs;

        /// <summary>
        /// dialogs must be stored before Content is built, because CreateButtonLayoutItems reads it
        /// when ToArray runs that iterator inside this constructor.
        /// </summary>
        public ImageFileSelector(ImageFileSelectorViewModel viewModel, IDialogs dialogs)
        {
            DataContext = viewModel;
            this.dialogs = dialogs;
            Style = ImageFileSelectorStyling.IMAGE_FILE_SELECTOR_PANEL_STYLE;

            Content = new StackLayout
            {
                Style = ImageFileSelectorStyling.IMAGE_FILE_SELECTOR_CONTENT_LAYOUT_STYLE,
                Items =
                {
                    new StackLayoutItem(new StackLayout
                    {
                        Style = ImageFileSelectorStyling.IMAGE_FILE_SELECTOR_BITMAP_BUTTONS_LAYOUT_STYLE,
                        Items =
                        {
                            CreateBitmapView(),
                            new StackLayoutItem { Expand = true },
                            new StackLayout(CreateButtonLayoutItems().ToArray())
                            {
                                Style = ImageFileSelectorStyling.IMAGE_FILE_SELECTOR_BUTTONS_LAYOUT_STYLE
                            }
                        }
                    }, expand: true),
                    CreateLabel()
                }
            };
        }

        /// <summary>
        /// The ImageView and the empty placeholder share PreviewSize, so switching between them by
        /// BitmapVisible and IsEmpty keeps the preview area the same size; the wrapping layout
        /// carries the view model's background colour behind either one.
        /// </summary>
        private static Control CreateBitmapView()
        {
            var imageView = new ImageView();
            imageView.BindDataContext(imageView => imageView.Image, (ImageFileSelectorViewModel vm) => vm.Bitmap, DualBindingMode.OneWay);
            imageView.BindDataContext(imageView => imageView.Size, (ImageFileSelectorViewModel vm) => vm.PreviewSize, DualBindingMode.OneWay);
            imageView.BindDataContext(imageView => imageView.Visible, (ImageFileSelectorViewModel vm) => vm.BitmapVisible, DualBindingMode.OneWay);

            var imagePreviewPlaceholder = new Panel
            {
                Style = ImageFileSelectorStyling.IMAGE_FILE_SELECTOR_IMAGE_PREVIEW_EMPTY_PANEL_STYLE
            };
            imagePreviewPlaceholder.BindDataContext(panel => panel.Size, (ImageFileSelectorViewModel vm) => vm.PreviewSize, DualBindingMode.OneWay);
            imagePreviewPlaceholder.BindDataContext(panel => panel.Visible, (ImageFileSelectorViewModel vm) => vm.IsEmpty, DualBindingMode.OneWay);

            var layout = new StackLayout(imageView, imagePreviewPlaceholder)
            {
                Style = ImageFileSelectorStyling.IMAGE_FILE_SELECTOR_IMAGE_PREVIEW_LAYOUT_STYLE
            };
            layout.BindDataContext(layout => layout.BackgroundColor, (ImageFileSelectorViewModel vm) => vm.BackgroundColor, DualBindingMode.OneWay);

            return layout;
        }

        /// <summary>
        /// Iterator that yields the select button in an expanding container, so it takes the
        /// leftover width, followed by the remove button at its natural size.
        /// </summary>
        private IEnumerable<StackLayoutItem> CreateButtonLayoutItems()
        {
            var selectFileButton = new OpenFileButton(dialogs)
            {
                Text = "Select…".I18n(),
                FileDialogTitle = "Select image".I18n(),
            };

            var removeImageButton = new Button
            {
                Text = "Remove".I18n()
            };

            // Two-way, so a path picked in the file dialog reaches vm.SelectedFilePath, and
            // changes to vm.SelectedFilePath flow back to the button.
            selectFileButton.BindDataContext(openFileButton => openFileButton.SelectedFilePath, (ImageFileSelectorViewModel vm) => vm.SelectedFilePath, DualBindingMode.TwoWay);
            selectFileButton.BindDataContext(openFileButton => openFileButton.Enabled, (ImageFileSelectorViewModel vm) => vm.IsEditable, DualBindingMode.OneWay);
            selectFileButton.BindDataContext(openFileButton => openFileButton.FileDialogFilter, (ImageFileSelectorViewModel vm) => vm.FileDialogFilter, DualBindingMode.OneWay);

            removeImageButton.BindDataContext(button => button.Command, (ImageFileSelectorViewModel vm) => vm.RemoveImageCommand, DualBindingMode.TwoWay);
            // The remove button needs both conditions: with IsEditable false it stays disabled
            // even when the command could run.
            removeImageButton.BindDataContext(button => button.Enabled, (ImageFileSelectorViewModel vm) => vm.IsEditable && vm.RemoveImageCommand.CanExecute(null), DualBindingMode.OneWay);

            // Add a container for 'Select image' button, to make it grow horizontally on whole width available
            var selectImageButtonContainer = new Panel {
                Style = ImageFileSelectorStyling.IMAGE_FILE_SELECTOR_SELECT_IMAGE_BUTTON_PANEL_STYLE,
                Content = selectFileButton
            };

            yield return new StackLayoutItem(selectImageButtonContainer, expand: true);
            yield return removeImageButton;
        }

        private static Label CreateLabel()
        {
            var label = new Label
            {
                Style = ImageFileSelectorStyling.IMAGE_FILE_SELECTOR_LABEL_STYLE
            };
            // Shows the localized form of the requirements string, not the LocalizableString
            // object itself.
            label.BindDataContext(control => control.Text, (ImageFileSelectorViewModel vm) => vm.BitmapRequirementsText.LocalizedValue, DualBindingMode.TwoWay);

            return label;
        }
    }
}
