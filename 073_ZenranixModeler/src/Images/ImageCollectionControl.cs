/*
 * Builds the grid editor for one image collection: a toolbar for adding, renaming, deleting,
 * finding usages, moving and exporting images, and columns with a preview, name, format and pixel
 * size. Buttons that change the model are disabled when the owning module is not editable, while
 * find-usages and export stay available. Model changes run through UndoManager.Do with the
 * collection as the undo target. Each file read or write is bracketed by AddAllowedPath and
 * RemoveAllowedPath, with the removal in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using static Zenranix.Modeler.Utility.StringUtil;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.GUI;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Images
{
	class ImageCollectionControl : DefaultControlSpec
	{
		private static readonly Eto.Drawing.Image exportImage = EtoIcons.Export;

		private readonly IUpdaterFactory updaterFactory;
		private readonly IFileSystem fileSystem;
		private readonly MxImageCollection imageCollection;

		public ImageCollectionControl(IFileSystem fileSystem, IUpdaterFactory updaterFactory, MxImageCollection imageCollection)
		{
			this.fileSystem = fileSystem;
			this.updaterFactory = updaterFactory;
			this.imageCollection = imageCollection;
		}

		public override int ControlMargin
		{
			get { return 0; }
		}

		public override void CollectControls(IGroup grp, IUIFrameworkControl control)
		{
			grp.AddGrid("Images", () => imageCollection.Images, InitGrid).Resizable(true).Margin(0);
		}

		private void InitGrid(Controls.Grids.IEtoGridConfig<MxImage> gridConfig)
		{
			// Read once while the grid is configured; every enable rule below that needs editing
			// rights uses this captured value.
			var canEdit = imageCollection.GetModule().IsEditable;

			gridConfig.AddToolAddManyButton(SelectAndAddImages).Image(EtoIcons.ImageAdd).Enabled(canEdit);
			gridConfig
				.AddToolCustomManyButton("Rename", Rename, EtoIcons.Rename)
				.ShortcutKey(Eto.Forms.Keys.F2, "F2")
				.Enabled(images => Result.Conditional(images.Count == 1 && canEdit, "please select exactly one image"));

			gridConfig.AddToolDeleteManyButton(DeleteObject).Image(EtoIcons.ImageDelete).Enabled(images => Result.Conditional(images.Any() && canEdit, "please select one or more objects"));
			gridConfig.AddToolSeparator();
			// Finding usages does not change the model, so it is allowed in read-only modules too;
			// export below follows the same rule.
			gridConfig.AddToolCustomManyButton("Find usages", FindUsages, EtoIcons.Find).Enabled(images => Result.Conditional(images.Count == 1, "please select exactly one image"));
			gridConfig.AddToolSeparator();
			gridConfig.AddToolCustomManyButton("Move to other image collection", images => MoveImages(images.ToList()), EtoIcons.Module).Enabled(images => Result.Conditional(images.Any() && canEdit, "please select at least one image"));
			gridConfig.AddToolCustomManyButton("Export to file...", ExportToFile, exportImage).Enabled(images => Result.Conditional(images.Any(), "please select at least one image"));

			gridConfig.AddImageColumn("Image", 130, image => image.EtoImage, new Eto.Drawing.Size(100, 100));
			gridConfig.AddTextColumn("Name", 200, image => image.Name);
			gridConfig.AddTextColumn("Format", 30, image => image.GetFormat());
			gridConfig.AddTextColumn("Size", 50, GetImageSizeString);

			gridConfig.MultiSelect = true;
		}

		/// <summary>
		/// Writes each selected image as Name.Format into a chosen folder, e.g. an image named logo
		/// with format png becomes logo.png. One question covers all clashes: cancelling it stops
		/// the whole export, otherwise existing files are overwritten.
		/// </summary>
		private void ExportToFile(IList<MxImage> mxImages)
		{
			using (var folderDialog = new FolderBrowserDialog())
			{
				var dialogResult = folderDialog.ShowDialog();
				var path = folderDialog.SelectedPath;
				if (dialogResult != DialogResult.OK || string.IsNullOrEmpty(path)) return;

				// The folder is registered before the existence checks and writes; finally
				// unregisters it also when the user cancels at the overwrite question.
				fileSystem.AddAllowedPath(path);
				try
				{
					var filePaths = mxImages.Select(mxImage => Path.Combine(path, mxImage.Name + "." + mxImage.GetFormat()));
					const string warning = "Existing files in the target directory will be overwritten. Do you want to continue?";
					if(filePaths.Any(filePath => fileSystem.FileExists(filePath)))
					{
						if (Dialogs.AskQuestion(warning, new List<string> {"Continue", "Cancel"}, "Cancel") == "Cancel") return;
					}
					foreach (var mxImage in mxImages)
					{
						var fileName = mxImage.Name + "." + mxImage.GetFormat();
						var filePath = Path.Combine(path, fileName);
						fileSystem.WriteAllBytes(filePath, mxImage.ImageData);
					}
				}
				finally
				{
					fileSystem.RemoveAllowedPath(path);
				}
			}
		}

		/// <summary>
		/// The whole dialog runs inside one undo step, and the name checker calls ObsoleteRename
		/// with CheckAndDo, so the accepted name is applied within that step. Only the first image
		/// is used.
		/// </summary>
		private void Rename(IList<MxImage> images)
		{
			UndoManager.Do(imageCollection, "rename image", () =>
			{
				var image = images.First();
				using (var nameEditor = new NameEditorForm("Rename Image", image.Name))
				{
					nameEditor.CheckName(n => image.ObsoleteRename(ActionMode.CheckAndDo, n)).ShowDialog();
				}
			});
		}

		/// <summary>
		/// Moves by copying: each copy gets a name unused in the target, references to the old
		/// identifiers are redirected to the copies, the copies are added to the target and the
		/// originals deleted, all in one undo step.
		/// </summary>
		private void MoveImages(List<MxImage> images)
		{
			var selectorResult = CommonSelectors.SelectDocument<MxImageCollection>(imageCollection, null);
			if (!selectorResult.HasValue) return;

			var targetCollection = selectorResult.Value;
			// This warning matches names exactly, while the renaming below avoids existing names
			// regardless of case.
			var duplicateImages = targetCollection.Images.Where(i => images.Any(i2 => i2.Name == i.Name)).ToList();
			if (duplicateImages.Count > 0 && !Dialogs.AskConfirmation(
				"Some image names are already in use in the image collection '" + targetCollection.Name + "'. If you proceed, the moved images will be renamed. " + Environment.NewLine + Environment.NewLine +
				"The duplicate image names are: " + duplicateImages.Select(i => "'" + i.Name + "'").CommasAnd())) return;

			// Each copy's name is added to this list, so later copies in the same move avoid it
			// too.
			var existingNames = targetCollection.Images.Select(i => i.Name).ToList();
			var newImages = new Dictionary<MxImage, MxImage>();
			images.ForEach(image => {
				var copy = Replicator.MakeCopy(image, targetCollection);
				copy.UnsafeRename(GetUniqueNameIgnoreCase(image.Name, existingNames));
				existingNames.Add(copy.Name);
				newImages.Add(image, copy);
			});

			var renames = images.ConvertAll(i => new IdentifierRename(i.Identifier, newImages[i].Identifier));
			var project = imageCollection.GetProject();
			var updater = updaterFactory.Create(project);
			UndoManager.Do(imageCollection, "delete moved images", () => 
			{
				Utility.DIContainer.ServiceLocator.ObsoleteResolve<IRenamer>().RenameWithoutUndo(project, renames, () => 
				{
					updater.UpdateDocument(targetCollection, "move images", () =>
					{
						images.ForEach(i => targetCollection.AddImage(newImages[i]));
					});
				});

				// Originals are deleted only after references have been redirected to the copies.
				foreach (var image in images)
				{
					imageCollection.DeleteImage(image);
				}
			});
		}

		private void FindUsages(IList<MxImage> mxImages)
		{
			Utility.DIContainer.ServiceLocator.ObsoleteResolve<IUsageFinder>().FindUsages(mxImages[0]);
		}

		/// <summary>
		/// The confirmation sees the images plus the identifiables of any that are
		/// IIdentifiableView, but only the images themselves are deleted.
		/// </summary>
		private void DeleteObject(IList<MxImage> mxImages)
		{
			var objectsToDelete = mxImages.OfType<IIdentifiableView>().Select(v => v.GetIdentifiable()).Concat(mxImages);
			var deleter = new Deleter(imageCollection);
			if (deleter.ConfirmDelete(objectsToDelete))
			{
				UndoManager.Do(imageCollection, "delete", () =>
				{
					foreach (var image in mxImages)
					{
						image.Delete();
					}
				});
			}
		}

		/// <summary>
		/// Returns the added images, or an empty array when the dialog is cancelled. File names are
		/// taken before the dialog is disposed; creating and adding happen in one undo step under a
		/// progress display, and the lambda stores the result in newImages.
		/// </summary>
		private IEnumerable<MxImage> SelectAndAddImages()
		{
			IEnumerable<MxImage> newImages = new MxImage[0];
			string[] fileNames;
			using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
			{
				openFileDialog.Filter = "Image Files (*.gif;*.jpg;*.jpeg;*.png;*.svg)|*.gif;*.jpg;*.jpeg;*.png;*.svg|All Files (*.*)|*.*";
				openFileDialog.Multiselect = true;
				if (openFileDialog.ShowDialog() != DialogResult.OK) return newImages;
				fileNames = openFileDialog.FileNames;
			}
			UndoManager.Do(imageCollection, "add image(s)", () => newImages = ProgressUtil.Do(true, false,
																								info =>
																								{
																									var result = CreateImagesFromFiles(fileNames, info);
																									result.ForEach(i => imageCollection.AddImage(i));
																									return result;
																								}));
			return newImages;
		}

		private string GetImageSizeString(MxImage image)
		{
			return string.Format("{0}x{1}", image.Image.Width, image.Image.Height);
		}

		/// <summary>
		/// Usages are collected once for the batch. Progress is reported before each file, so the
		/// third of five reports 2 of 5. Files with unsupported content yield null and are skipped.
		/// </summary>
		private IList<MxImage> CreateImagesFromFiles(string[] fileNames, IProgressInfo info)
		{
			var usages = imageCollection.GetProject().CollectUsages();
			var result = new List<MxImage>();
			for (int i = 0; i < fileNames.Length; i++)
			{
				var fileName = fileNames[i];
				info.ReportMessage("Adding " + fileName + "...");
				info.ReportProgress(i, fileNames.Length);

				var image = CreateImageFromFile(usages, fileName);
				if (image != null)
				{
					// Names are made unique only against the collection, not earlier files of this
					// batch; dir1/logo.png and dir2/logo.png both get logo, so the second is
					// renamed avoiding collection names and result names, ignoring case.
					if (result.Any(r => string.Equals(r.Name, image.Name, StringComparison.OrdinalIgnoreCase)))
						image.UnsafeRename(GetUniqueNameIgnoreCase(image.Name, imageCollection.GetImageNames().Concat(result.Select(r => r.Name))));
					result.Add(image);
				}
			}
			return result;
		}

		/// <summary>
		/// The format detected from the file content, not the file extension, is checked against
		/// this list.
		/// </summary>
		static readonly MxImageFormat[] supportedImageFormats = new[] { MxImageFormat.Png, MxImageFormat.Gif, MxImageFormat.Jpg, MxImageFormat.Svg };

		/// <summary>
		/// The name is the file name without extension, invalid characters replaced, made unique
		/// among the collection's names. Null is returned after an info message when the bytes are
		/// in no supported format.
		/// </summary>
		private MxImage CreateImageFromFile(IUsages usages, string fileName)
		{
			var defaultName = NameUtil.ReplaceInvalidChars(Path.GetFileNameWithoutExtension(fileName), false);
			var uniqueName = usages.GetUniqueName(defaultName, imageCollection.GetImageNames(), n => new ImageIdentifier(imageCollection.Identifier, n));

			var filePath = Path.GetDirectoryName(fileName).ThrowIfNull();
			fileSystem.AddAllowedPath(filePath);
			byte[] imageData;
			try
			{
				imageData = fileSystem.ReadAllBytes(fileName);
			}
			finally
			{
				fileSystem.RemoveAllowedPath(filePath);
			}

			var result = new MxImage(imageCollection, uniqueName, imageData, MxImageFormatProvider.GetImageFormat(imageData));

			if (!supportedImageFormats.Contains(result.ImageFormat))
			{
				Dialogs.Info("The file '" + fileName + "' does not contain an image in a supported format. " +
					"The supported formats are: " + supportedImageFormats.Select(f => f.ToString()).CommasAnd() + ".");
				return null;
			}

			return result;
		}
	}
}
