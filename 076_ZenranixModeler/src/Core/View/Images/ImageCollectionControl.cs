/*
 * Shows an image collection as a grid of images and wires its toolbar actions: adding images from
 * files, renaming, deleting, finding usages, moving images to another collection and exporting
 * them to disk. Rename, delete, move and add are enabled only when the collection's module is a
 * user module, while find usages and export stay available in any module. Each model change runs
 * inside UndoManager.Do on the collection, so it becomes one undoable step. File access first adds
 * the folder to the file system's allowed paths and removes it again in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Core.View.Common;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Core.View.Images
{
	internal class ImageCollectionControl : DefaultControlSpec
	{
		/// <summary>
		/// Formats accepted by CreateImageFromData; a new image in any other format is rejected
		/// with a message that lists these formats.
		/// </summary>
		private static readonly MxImageFormat[] supportedImageFormats = new[]
		{MxImageFormat.Gif, MxImageFormat.Jpg, MxImageFormat.Png,
         MxImageFormat.Svg, MxImageFormat.WebP
		};
		
		private readonly IUpdaterFactory updaterFactory;
		private readonly IFileSystem fileSystem;
		private readonly IDialogs dialogs;
		private readonly IUsageFinder usageFinder;
		private readonly INameEditor nameEditor;
		private readonly IUsagesProvider usagesProvider;
		private readonly IMxImageCache mxImageCache;
		private readonly MxImageCollection imageCollection;
		private readonly IRenamer renamer;

		public ImageCollectionControl(IFileSystem fileSystem, IUpdaterFactory updaterFactory, IDialogs dialogs, IUsageFinder usageFinder,
			IRenamer renamer, INameEditor nameEditor, IUsagesProvider usagesProvider, IMxImageCache mxImageCache, MxImageCollection imageCollection)
		{
			this.fileSystem = fileSystem;
			this.updaterFactory = updaterFactory;
			this.dialogs = dialogs;
			this.usageFinder = usageFinder;
			this.renamer = renamer;
			this.nameEditor = nameEditor;
			this.usagesProvider = usagesProvider;
			this.mxImageCache = mxImageCache;
			this.imageCollection = imageCollection;
		}

		public override int ControlMargin => 0;

		public override void CollectControls(IGroup grp, IUIFrameworkControl control)
		{
			// The grid reads its rows from imageCollection.Images through the selector, and
			// InitGrid sets up its columns and toolbar.
			grp.AddGrid((LocalizableString)"Images", size: 400, selector: () => imageCollection.Images, optionsConfigurer: InitGrid).Resizable().Margin(0);
		}

		private void InitGrid(IEtoGridConfig<MxImage> gridConfig)
		{
			gridConfig.RowHeight = 80;

			// Worked out once when the grid is set up; every enabled rule below captures this one
			// value.
			var isEditable = imageCollection.GetModule().Type == ModuleType.UserModule;

			gridConfig.AddToolAddManyButton(SelectAndAddImages).Image(EtoIcons.ImageAdd).Enabled(isEditable);

			// Rename acts only on images.First(), so the button requires exactly one selected
			// image.
			gridConfig.AddToolCustomManyButton((LocalizableString)"Rename"
													, Rename, EtoIcons.Rename).ShortcutKey(Keys.F2, "F2")
													.Enabled(images => Result.Conditional(images.Count == 1 && isEditable, "please select exactly one image"));
			gridConfig.AddToolDeleteManyButton(DeleteObject).Image(EtoIcons.ImageDelete).Enabled(images => Result.Conditional(images.Any() && isEditable, "please select one or more objects"));
			gridConfig.AddToolSeparator();

			// FindUsages looks only at mxImages[0], so exactly one image is required; this works
			// in modules that cannot be edited too.
			gridConfig.AddToolCustomManyButton((LocalizableString)"Find usages", FindUsages, EtoIcons.Find).Enabled(images => Result.Conditional(images.Count == 1, "please select exactly one image"));
			gridConfig.AddToolSeparator();
			gridConfig.AddToolCustomManyButton((LocalizableString)"Move to other image collection", MoveImages, EtoIcons.Module).Enabled(images => Result.Conditional(images.Any() && isEditable, "please select at least one image"));
			gridConfig.AddToolCustomManyButton((LocalizableString)"Export to file...", ExportToFile, EtoIcons.Export).Enabled(images => Result.Conditional(images.Any(), "please select at least one image"));

			// Rows are 80 high, and each thumbnail is drawn at 100x100 in a column 130 wide.
			gridConfig.AddImageColumn("Image", 130, image => mxImageCache.GetImage(image), size: new Size(100, 100));
			gridConfig.AddTextColumn("Name", 200, mxImage => mxImage.Name);
			gridConfig.AddTextColumn("Format", 30, mxImage => mxImage.GetFormat());
			gridConfig.AddTextColumn("Size", 50, GetImageSizeString);
			gridConfig.MultiSelect = true;
		}

		private void ExportToFile(IList<MxImage> mxImages)
		{
			var selectedPath = dialogs.SelectFolder("Select the folder to export the image", "Export");
			// A null or empty path means the folder dialog was cancelled, and nothing is written.
			if (string.IsNullOrEmpty(selectedPath))
			{
				return;
			}

			// The folder must be allowed before any FileExists or WriteAllBytes call; the finally
			// block removes it on cancel, on success and on failure.
			fileSystem.AddAllowedPath(selectedPath);
			try
			{
				const string existingFileOverwritePromptText =
					"Existing files in the target directory will be overwritten. Do you want to continue?";
				// Each target is the image name, a dot and its format text, so an image "logo" in
				// png format becomes "logo.png" in the chosen folder.
				var filePaths = mxImages.Select(mxImage => Path.Combine(selectedPath, mxImage.Name + "." + mxImage.GetFormat()));
				// The question is asked only if at least one target file already exists; choosing
				// Cancel stops before any file is written, and otherwise every file is written
				// over.
				if (filePaths.Any(path => fileSystem.FileExists(path)) && dialogs.AskQuestion(
					existingFileOverwritePromptText, [(LocalizableString)"Continue",
					(LocalizableString)"Cancel"], (LocalizableString)"Cancel") == "Cancel")
				{
					return;
				}

				foreach (var mxImage in mxImages)
				{
					var fileName = mxImage.Name + "." + mxImage.GetFormat();
					var filePath = Path.Combine(selectedPath, fileName);
					fileSystem.WriteAllBytes(filePath, mxImage.ImageData);
				}
			}
			finally
			{
				fileSystem.RemoveAllowedPath(selectedPath);
			}
		}

		private void Rename(IList<MxImage> images)
		{
			// Opening the name editor inside the undo scope records the rename done by its
			// callback as one "rename image" step.
			UndoManager.Do(imageCollection, "rename image", () =>
			{
				var image = images.First();
				nameEditor.EditName("Rename Image", image.Name, false, name => image.ObsoleteRename(ActionMode.Normal, name, true));
			});
		}

		private void MoveImages(IList<MxImage> images)
		{
			var selectorResult = CommonSelectors.SelectDocument<MxImageCollection>(imageCollection);
			// No value means the user cancelled the choice of target collection.
			if (!selectorResult.HasValue)
			{
				return;
			}

			var targetCollection = selectorResult.Value.ThrowIfNull();

			var targetModuleType = targetCollection.GetModule().Type;
			// Images can be moved only into a user module; for any other module an info message is
			// shown and nothing changes.
			if (targetModuleType != ModuleType.UserModule)
			{
				dialogs.Info(Localizations.I18n("Module '{0}' is not editable.", targetCollection.GetModule().Name));
				return;
			}
			// These are target images whose names exactly match a moved image; they are used only
			// to list the clashes in the confirmation text.
			var existingImageNames = targetCollection.Images.Where(i => images.Any(i2 => i2.Name == i.Name)).ToList();

			const string moveImageDuplicateNameText =
				"Some image names are already in use in the image collection '{0}'. " +
				"If you proceed, the moved images will be renamed. {1}{1}" +
				"The duplicate image names are: {2}";
			if (existingImageNames.Count > 0 && !dialogs.AskConfirmation(string.Format(moveImageDuplicateNameText, targetCollection.Name, Environment.NewLine,
				StringUtil.CommasAnd(existingImageNames.Select(i => "'" + i.Name + "'")))))
			{
				return;
			}

			// The list grows as each copy is named, so two moved images cannot both be given the
			// same free name.
			var existingNames = targetCollection.Images.Select(i => i.Name).ToList();

			// Maps each original image to its copy in the target collection, for building the
			// renames and adding the copies.
			var newImages = new Dictionary<MxImage, MxImage>();
			images.ForEach(image =>
			{
				var newImage = image.MakeCopy(targetCollection);
				newImage.UnsafeRename(image.Name.GetUniqueNameIgnoreCase(existingNames));
				existingNames.Add(newImage.Name);
				newImages.Add(image, newImage);
			});

			// One IdentifierRename per moved image, from the original's identifier to its copy's
			// identifier, passed to the renamer for the project.
			var renames = images.ToList().ConvertAll(i => new IdentifierRename(i.Identifier,
				newImages[i].Identifier));
			var project = imageCollection.GetProject();
			var updater = updaterFactory.Create(project);
			// The whole move is one undo step on the source collection: the renamer runs without
			// its own undo, its callback adds the copies to the target through the updater, and
			// only then are the originals deleted from the source.
			UndoManager.Do(imageCollection, "delete moved images", () =>
			{
				renamer.RenameWithoutUndo(project, renames,
					() => updater.UpdateDocument(targetCollection, "move images", () =>
						images.ForEach(i => targetCollection.AddImage(newImages[i])), null));
				foreach (var image in images)
				{
					imageCollection.DeleteImage(image);
				}
			});
		}

		private void FindUsages(IList<MxImage> mxImages)
		{
			usageFinder.FindUsages(mxImages[0]);
		}

		private void DeleteObject(IList<MxImage> mxImages)
		{
			var deleter = new Deleter(imageCollection);
			// The deleter asks for confirmation first; if the user declines, nothing is deleted,
			// and otherwise every selected image is deleted in one undo step.
			if (deleter.ConfirmDelete(mxImages))
			{
				UndoManager.Do(imageCollection, "delete", () =>
				{
					foreach (var i in mxImages)
					{
						i.Delete();
					}
				});
			}
		}

		private IEnumerable<MxImage> SelectAndAddImages()
		{
			var fileNames = dialogs.OpenFiles((LocalizableString)"Add Image(s)", "Image Files|.gif;.jpg;.jpeg;.png;.svg;.webp;:All Files|.*;");
			// A null result means the file dialog was cancelled, and an empty sequence is
			// returned, so no images are added.
			if (fileNames == null)
			{
				return Array.Empty<MxImage>();
			}

			// The lambda below assigns this; it stays empty unless the progress run returns the
			// created images.
			var newImages = Array.Empty<MxImage>() as IEnumerable<MxImage>;

			UndoManager.Do(imageCollection, "add image(s)", () =>
			{
				// Reading, creating and adding the images all run under the progress display,
				// inside the same undo step.
				newImages = Progress.ProgressUtil.Do(true, false, info =>
				{
					var images = CreateImagesFromFiles(fileNames.ToArray(), info);
					images.ForEach(i => imageCollection.AddImage(i));
					return images;
				});
			});

			return newImages;
		}

		private string GetImageSizeString(MxImage mxImage)
		{
			var image = mxImageCache.GetImage(mxImage);
			// Gives the decoded size from the cache as width by height, for example "640x480".
			return $"{image.Width}x{image.Height}";
		}
		private IList<MxImage> CreateImagesFromFiles(string[] fileNames, IProgressInfo info)
		{
			var images = new List<MxImage>();

			var unknownImages = new List<string>();

			// Each file takes one of three paths: if it cannot be read, a warning is shown and it
			// is skipped; if its format is unknown, it is collected for one dialog after the loop;
			// otherwise progress is reported and an image is built from it.
			for (var i = 0; i < fileNames.Length; i++)
			{
				var fileName = fileNames[i];
				var imageData = ReadImageFile(fileName);
				if (!imageData.HasValue)
				{
					dialogs.Warning(Localizations.I18n("File '{0}' could not be read.", fileName));
				}
				else
				{
					var format = MxImageFormatProvider.GetImageFormat(imageData.Value);
					if (format == MxImageFormat.Unknown)
					{
						unknownImages.Add(fileName);
					}
					else
					{
						info.ReportMessage(Localizations.I18n("Adding {0}...", fileName));
						// Progress is reported before the image is built, so with 4 files the
						// first reports 0 of 4.
						info.ReportProgress(i, fileNames.Length);
						var image = CreateImageFromData(fileName, imageData.Value, format);
						if (image != null)
						{
							images.Add(image);
						}
					}
				}
			}

			if (unknownImages.Count > 0)
			{
				ShowUnknownImagesDialog(unknownImages);
			}

			return images;
		}

		private void ShowUnknownImagesDialog(List<string> unknownImages)
		{
			// The details text is the "Unsupported images" heading followed by the file names that
			// were collected.
			var detailsText = Localizations.I18n("Unsupported images:\n").Concat(unknownImages.ToArray());
			dialogs.Warning("One or more images have unsupported formats, you can see the full list in Details. Use one of the following supported formats to proceed: GIF, JPG, PNG, WEBP or SVG", detailsText);
		}

		private Option<byte[]> ReadImageFile(string fileName)
		{
			// Only the file's own folder is allowed, and only while it is read; the finally block
			// removes it even if the read throws.
			var directory = Path.GetDirectoryName(fileName).ThrowIfNull();
			fileSystem.AddAllowedPath(directory);
			byte[]? imageData;
			try
			{
				imageData = fileSystem.ReadAllBytes(fileName);
			}
			finally
			{
				fileSystem.RemoveAllowedPath(directory);
			}

			// A null result becomes Option.None, which CreateImagesFromFiles reports as a file
			// that could not be read.
			if (imageData == null)
			{
				return Option.None;
			}

			return imageData;
		}

		private MxImage? CreateImageFromData(string fileName, byte[] imageData, MxImageFormat format)
		{
			var project = imageCollection.GetProject();
			// The name is the file name without its extension, with invalid characters replaced,
			// and is then made unique in the project against this collection's image names.
			var replacedInvalidName = Path.GetFileNameWithoutExtension(fileName).ReplaceInvalidChars();
			var name = usagesProvider.GetUniqueName(project, replacedInvalidName, imageCollection.GetImageNames(),
				name => new ImageIdentifier(imageCollection.Identifier, name));
			var newImage = new MxImage(imageCollection, name, imageData, format);

			// The format is checked after the name is chosen; an unsupported image gets an info
			// message and null, and the caller skips it.
			if (!supportedImageFormats.Contains(newImage.ImageFormat))
			{
				dialogs.Info(Localizations.I18n("The file '{0}' does not contain an image in a supported format. The supported formats are: {1}.",
					fileName, StringUtil.CommasAnd(supportedImageFormats.Select(f => f.ToString()))));
				return null;
			}

			return newImage;
		}
	}
}
