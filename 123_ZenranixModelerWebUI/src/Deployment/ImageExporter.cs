using Zenranix.Modeler.Core;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Deployment.Images;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.WebUI.Util;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Deployment
{
    /// <summary>
    /// Writes the images of the project's image collections under their file names
    /// (Module$Collection$Name.format, as the exported pages import them), and from the app icon
    /// in the theme's web folder the PNG icons, the Apple touch icon, favicon.ico and the iOS
    /// startup images. The icon is read once and kept until Clean.
    /// </summary>
    [Service]
    internal class ImageExporter : IImageExporter
    {
        public const string APP_ICON_FILE = "appicon.png";
        public const string APPLE_TOUCH_ICON_FILE = "apple-touch-icon.png";
        public const string FAVICON_FILE = "favicon.ico";
        private const string StartupBackgroundColor = "#FFFFFF";

        private readonly IFileSystem fileSystem;

        private string appIconPath;
        private DateTime appIconWriteTime;
        private Bitmap appIcon;

        public ImageExporter(IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
        }

        public void ExportImageCollections(IProject project, string directory)
        {
            fileSystem.CreateDirectory(directory);

            foreach (var image in project.GetDocuments<MxImageCollection>(true, false).SelectMany(c => c.Images))
            {
                // An image that was never given data has nothing to write.
                if (image.ImageData == null) continue;
                fileSystem.WriteAllBytes(Path.Combine(directory, image.FileName), image.ImageData);
            }
        }

        public void ExportAppIcons(IProject project, string directory)
        {
            var icon = GetAppIcon(project);
            if (icon == null) return;

            fileSystem.CreateDirectory(directory);
            foreach (var size in ImageSizes.PngIconSizes)
            {
                Save(Scale(icon, size, size), Path.Combine(directory, $"icon-{size}.png"));
            }
            Save(Scale(icon, ImageSizes.APPLE_TOUCH_ICON_SIZE, ImageSizes.APPLE_TOUCH_ICON_SIZE), Path.Combine(directory, APPLE_TOUCH_ICON_FILE));

            var favicons = ImageSizes.FaviconSizes.Select(size => (IImageData)new PngImageData(Scale(icon, size, size))).ToList();
            try
            {
                IconUtil.WriteIco(fileSystem.OpenNewFileForWriting(Path.Combine(directory, FAVICON_FILE)), favicons);
            }
            finally
            {
                favicons.ForEach(favicon => favicon.Dispose());
            }
        }

        public void ExportStartupImages(IProject project, string directory)
        {
            var icon = GetAppIcon(project);
            if (icon == null) return;

            fileSystem.CreateDirectory(directory);
            var background = ColorTranslator.FromHtml(StartupBackgroundColor);
            foreach (var (width, height, _) in StartupImageHelpers.KnownSizes)
            {
                // The icon takes a third of the (shorter) width, centred on the background.
                var iconSize = width / 3;
                using (var canvas = new Bitmap(width, height))
                {
                    using (var graphics = Graphics.FromImage(canvas))
                    {
                        graphics.Clear(background);
                        graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        graphics.DrawImage(icon, (width - iconSize) / 2, (height - iconSize) / 2, iconSize, iconSize);
                    }
                    Save(canvas, Path.Combine(directory, $"startup-{width}x{height}.png"), dispose: false);
                }
            }
        }

        /// <summary>
        /// Startup images are only shown by web apps installed to the home screen, so they are made
        /// when a web profile is a progressive web app and the project has an app icon.
        /// </summary>
        public bool ShouldExportStartupImages(IProject project)
        {
            return project.GetNavigation().WebProfiles.Any(profile => profile.ProgressiveWebAppSettings != null)
                && GetAppIcon(project) != null;
        }

        public void Clean()
        {
            appIcon?.Dispose();
            appIcon = null;
            appIconPath = null;
        }

        /// <summary>
        /// The app icon is theme\web\appicon.png; one smaller than the minimum app icon size is not
        /// used, so every icon size is scaled down from it. Null when there is none.
        /// </summary>
        private Bitmap GetAppIcon(IProject project)
        {
            var path = Path.Combine(WebUILocations.GetThemeDirectory(project), WebUILocations.WEB_DIRECTORY, APP_ICON_FILE);
            if (!fileSystem.FileExists(path))
            {
                Clean();
                return null;
            }

            var writeTime = fileSystem.GetLastWriteTimeUtc(path);
            if (path != appIconPath || writeTime != appIconWriteTime)
            {
                Clean();
                using (var stream = new MemoryStream(fileSystem.ReadAllBytes(path)))
                using (var image = Image.FromStream(stream))
                {
                    appIcon = new Bitmap(image);
                }
                appIconPath = path;
                appIconWriteTime = writeTime;
            }

            return appIcon.Width >= ImageSizes.MINIMUM_APP_ICON_SIZE && appIcon.Height >= ImageSizes.MINIMUM_APP_ICON_SIZE ? appIcon : null;
        }

        private static Bitmap Scale(Image image, int width, int height)
        {
            var scaled = new Bitmap(width, height);
            using (var graphics = Graphics.FromImage(scaled))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(image, 0, 0, width, height);
            }
            return scaled;
        }

        private void Save(Bitmap image, string path, bool dispose = true)
        {
            try
            {
                fileSystem.WriteAllBytes(path, ToPng(image));
            }
            finally
            {
                if (dispose) image.Dispose();
            }
        }

        private static byte[] ToPng(Image image)
        {
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// One favicon size for IconUtil, which stores each entry as PNG data.
        /// </summary>
        private sealed class PngImageData : IImageData
        {
            private readonly Bitmap bitmap;

            public PngImageData(Bitmap bitmap)
            {
                this.bitmap = bitmap;
            }

            public int Width => bitmap.Width;

            public int Height => bitmap.Height;

            public int BytesPerPixel => Image.GetPixelFormatSize(bitmap.PixelFormat) / 8;

            public byte[] ToByteArray() => ToPng(bitmap);

            public void Dispose() => bitmap.Dispose();
        }
    }
}
