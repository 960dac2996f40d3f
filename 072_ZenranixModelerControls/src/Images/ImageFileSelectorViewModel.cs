/*
 * View model behind an image picker. Choosing a path loads a PNG inside a progress process, checks
 * its pixel size against BitmapSize and passes the image to the StoreImage callback. Removing the
 * image passes null to that callback. Bitmap shows FallbackBitmap when no image is set. Changes to
 * the image or to ShrinkImageToFit raise notifications for the properties derived from them.
 * BitmapSize and ShrinkImageToFit should be set before a path is chosen, because loading reads
 * them.
 */
using System;
using System.IO;
using System.Windows.Input;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Path = System.IO.Path;

namespace Zenranix.Modeler.Controls.Images;

public class ImageFileSelectorViewModel : ViewModel
{
    private readonly IProcessRunnerFactory processRunnerFactory;
    private readonly IFileSystem fileSystem;
    private readonly IDialogs dialogs;
    private readonly IImageParser imageParser;
    private readonly RelayCommand removeImageCommand;
    private string selectedFilePath;
    private Image bitmap;
    private Color backgroundColor;
    private Size previewSize;
    private Size bitmapSize;
    private Boolean shrinkImageToFit;
    private Boolean isEditable;

    [UsedImplicitly]
    public String BitmapFileExtension => ".png";

    public String FileDialogFilter => $"Image Files|{BitmapFileExtension}:All Files|*.*";

    public Image Bitmap
    {
        // The getter falls back to FallbackBitmap, so BitmapVisible is true whenever a fallback
        // exists, even with no image chosen. StoreBitmap reads the field instead, so the fallback
        // is never stored.
        get => bitmap ?? FallbackBitmap;
        set
        {
            // Only a real change raises the dependent notifications and re-evaluates whether the
            // remove command can run.
            if (SetField(ref bitmap, value))
            {
                OnPropertyChanged(nameof(BitmapVisible));
                OnPropertyChanged(nameof(IsEmpty));
                removeImageCommand.UpdateCanExecute();
            }
        }
    }

    public Color BackgroundColor
    {
        get => backgroundColor;
        set => SetField(ref backgroundColor, value);
    }

    public Image FallbackBitmap { get; set; }

    public Size PreviewSize
    {
        get => previewSize;
        set => SetField(ref previewSize, value);
    }

    public Boolean BitmapVisible => Bitmap != null;

    public Boolean IsEmpty => !BitmapVisible;

    public ICommand RemoveImageCommand => removeImageCommand;

    /// <summary>
    /// The wording depends on ShrinkImageToFit, which is why that setter also raises a change for
    /// this property. For example, BitmapSize 64x64 without shrinking asks for a resolution of
    /// 64x64 pixels.
    /// </summary>
    public LocalizableString BitmapRequirementsText =>
        !shrinkImageToFit ?
            Localizations.I18n("The image should be in the PNG format with a resolution of {0}x{1} pixels.", bitmapSize.Width, bitmapSize.Height) :
            Localizations.I18n("The image should be in the PNG format and will be resized to fit into {0}x{1} pixels.", bitmapSize.Width, bitmapSize.Height);

    public Size BitmapSize
    {
        get => bitmapSize;
        set => SetField(ref bitmapSize, value);
    }

    public Boolean ShrinkImageToFit
    {
        get => shrinkImageToFit;
        set
        {
            if (SetField(ref shrinkImageToFit, value))
            {
                OnPropertyChanged(nameof(BitmapRequirementsText));
            }
        }
    }

    public Boolean IsEditable
    {
        get => isEditable;
        set => SetField(ref isEditable, value);
    }

    [UsedImplicitly]
    public String SelectedFilePath
    {
        get => selectedFilePath;
        set
        {
            // A null or empty path updates the field without loading anything.
            if (SetField(ref selectedFilePath, value) && !String.IsNullOrEmpty(selectedFilePath))
            {
                if (LoadAndScalePngBitmap(selectedFilePath, out var loadedBitmap))
                {
                    Bitmap = loadedBitmap;
                    StoreBitmap();
                }
                else
                {
                    dialogs.Error(Localizations.I18n("Could not load file '{0}'.\r\n{1}", selectedFilePath, BitmapRequirementsText));
                    // The backing field is reset without a change notification. Because the field
                    // no longer holds the failed path, choosing that path again triggers a new
                    // load.
                    selectedFilePath = String.Empty;
                }
            }
        }
    }
    public Action<Image> StoreImage { get; set; }

    public ImageFileSelectorViewModel(IProcessRunnerFactory processRunnerFactory, IFileSystem fileSystem, IDialogs dialogs, IImageParser imageParser, Size previewSize, Action<Image> storeImage)
    {
        this.processRunnerFactory = processRunnerFactory;
        this.dialogs = dialogs;
        this.imageParser = imageParser;
        StoreImage = storeImage;
        this.fileSystem = fileSystem;
        PreviewSize = previewSize;
        // Removing clears the image and the path, then stores null. The command is available only
        // while a chosen image is shown, not when only the fallback is shown.
        removeImageCommand = new RelayCommand(() =>
        {
            Bitmap = default;
            selectedFilePath = default;
            StoreBitmap();
        }, () => BitmapVisible && Bitmap != FallbackBitmap);
    }

    private void StoreBitmap()
    {
        StoreImage(bitmap);
    }


    private Boolean LoadAndScalePngBitmap(String imagePath, out Image image)
    {
        // Only files with a .png extension, in any letter case, are tried. Any other file fails
        // without being read.
        if (!String.Equals(Path.GetExtension(imagePath), BitmapFileExtension, StringComparison.OrdinalIgnoreCase))
        {
            image = default;
            return false;
        }

        Image processedImage = default;
        var process = new Process("Prepare the image", false);

        process.AddStep(string.Empty, false, _ =>
        {
            try
            {
                // The path is allowed for this read only. The finally block removes it again,
                // whether or not loading succeeds.
                fileSystem.AddAllowedPath(imagePath);
                var imageBytes = fileSystem.ReadAllBytes(imagePath);
                var imageSize = imageParser.GetPngImageSize(imageBytes);
                // The image is accepted only when its pixel size equals BitmapSize. Any other size
                // leaves processedImage null, and the load fails.
                if (BitmapSize.Equals(new Size(imageSize.Width, imageSize.Height)))
                {
                    using var inMemoryStream = new MemoryStream(imageBytes);
                    var icon = new Eto.Drawing.Icon(inMemoryStream);
                    processedImage = icon;

                    if (!ShrinkImageToFit)
                    {
                        return;
                    }

                    if (new Rectangle(BitmapSize).Contains(new Rectangle(icon.Size)))
                    {
                        processedImage = icon;
                        return;
                    }

                    processedImage = EtoImageResizer.Resize(icon, icon.Size.FitToExactSize(BitmapSize));
                }

            }
            catch
            {
                // Any exception from reading, parsing or decoding makes the load fail instead of
                // propagating.
                processedImage = default;
            }
            finally
            {
                fileSystem.RemoveAllowedPath(imagePath);
            }
        });

        // The process has a single step, and processedImage is read as soon as Run returns.
        processRunnerFactory.Create(process).Run();
        // The result is copied into a new Bitmap. A null result returns false, which makes
        // SelectedFilePath show the error dialog.
        image = processedImage == default ? default : new Bitmap(processedImage);
        return image != default;
    }
}
