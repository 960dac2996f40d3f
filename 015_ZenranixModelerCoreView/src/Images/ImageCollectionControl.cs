/*
 * Builds the editable grid for one image collection and wires its toolbar buttons to actions that
 * add, rename, delete, find usages of, move and export images. Every action that changes images
 * runs inside UndoManager.Do on the collection, so each one forms a single undo step. The
 * editability flag read when the grid is set up controls every button that changes images. Adding
 * reads each file through the file system service, detects the format from the bytes, and gives
 * each image a name unique within the collection and the batch. Moving copies images into another
 * collection, points references from the old identifiers to the new ones, and then deletes the
 * originals.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.GUI;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.Web;

namespace Zenranix.Modeler.Core.View.Images
{
	internal class ImageCollectionControl : DefaultControlSpec
	{
		/// <summary>
		/// Formats an imported file must decode to. CreateImageFromFile rejects any other format
		/// and lists these in its message.
		/// </summary>
		private static readonly MxImageFormat[] supportedImageFormats;

		private readonly IUpdaterFactory updaterFactory;

		private readonly IFileSystem fileSystem;
		private readonly IDialogs dialogs;

		private readonly IUsageFinder usageFinder;

		private readonly MxImageCollection imageCollection;

		public ImageCollectionControl(IFileSystem fileSystem, IUpdaterFactory updaterFactory, IDialogs dialogs, IUsageFinder usageFinder,
			MxImageCollection imageCollection)
		{
			this.fileSystem = fileSystem;
			this.updaterFactory = updaterFactory;
			this.dialogs = dialogs;
			this.usageFinder = usageFinder;
			this.imageCollection = imageCollection;
		}

		public override int ControlMargin => 0;

		public override void CollectControls(IGroup grp, IUIFrameworkControl control)
		{
			// Rows come from a lambda over imageCollection.Images, and InitGrid supplies the
			// toolbar and the columns.
			grp.AddGrid("Images", () => this.imageCollection.Images, this.InitGrid, 400).Resizable().Margin(0);
		}

		private void InitGrid(IEtoGridConfig<MxImage> gridConfig)
		{
			// Read once here and captured by the Enabled checks below, which control adding,
			// renaming, deleting and moving. Find usages and export stay available in a module
			// that cannot be edited.
			bool isEditable = this.imageCollection.GetModule().IsEditable;

			gridConfig.AddToolAddManyButton(this.SelectAndAddImages).Image(EtoIcons.ImageAdd).Enabled(isEditable);
			// Rename works on a single image, so it is enabled only when exactly one image is
			// selected. F2 also triggers it.
			gridConfig.AddToolCustomManyButton("Rename", this.Rename, EtoIcons.Rename)
			  .ShortcutKey(Keys.F2, "F2")
			  .Enabled(images => Result.Conditional(images.Count == 1 && isEditable, "please select exactly one image"));
			gridConfig.AddToolDeleteManyButton(this.DeleteObject).Image(EtoIcons.ImageDelete).Enabled(images => Result.Conditional(images.Any() && isEditable, "please select one or more objects"));

			gridConfig.AddToolSeparator();
			gridConfig.AddToolCustomManyButton("Find usages", this.FindUsages, EtoIcons.Find).Enabled(images => Result.Conditional(images.Count == 1, "please select exactly one image"));

			gridConfig.AddToolSeparator();
			gridConfig.AddToolCustomManyButton("Move to other image collection", this.MoveImages, EtoIcons.Module).Enabled(images => Result.Conditional(images.Any() && isEditable, "please select at least one image"));
			gridConfig.AddToolCustomManyButton("Export to file...", this.ExportToFile, EtoIcons.Export).Enabled(images => Result.Conditional(images.Any(), "please select at least one image"));

			gridConfig.AddImageColumn("Image", 130, image => image.EtoImage, new Eto.Drawing.Size(100, 100));
			gridConfig.AddTextColumn("Name", 200, image => image.Name);
			gridConfig.AddTextColumn("Format", 30, image => image.GetFormat());
			gridConfig.AddTextColumn("Size", 50, this.GetImageSizeString);

			// Multi-selection lets the many-item buttons pass several images at once, which
			// delete, move and export handle.
			gridConfig.MultiSelect = true;
		}

		/// <summary>
		/// Writes every selected image into a chosen folder as Name.format, with the folder opened
		/// to the file system service only while this runs. Cancelling the folder dialog returns
		/// before any path is opened. On every later exit, including a Cancel answer or a failed
		/// write, the finally block removes that access.
		/// </summary>
		private void ExportToFile(IList<MxImage> mxImages)
		{
			string selectedPath = dialogs.SelectFolder("Select Folder");
			if (string.IsNullOrEmpty(selectedPath))
			{
				return;
			}
			this.fileSystem.AddAllowedPath(selectedPath);
			try
			{
				// Lazy sequence built with the same formula the loop below uses; only the Any
				// check enumerates it. For example, an image named logo whose format text is png
				// maps to <folder>/logo.png.
				IEnumerable<string> destinationFilenames = mxImages.Select(mxImage => Path.Combine(selectedPath, mxImage.Name + "." + mxImage.GetFormat()));

				const string OverwriteFilesMessage = "Existing files in the target directory will be overwritten. Do you want to continue?";
				// One prompt covers all clashes: if any target file exists, the user is asked
				// once, and any answer other than Cancel overwrites them all.
				if (destinationFilenames.Any(path => this.fileSystem.FileExists(path)))
				{
					if (this.dialogs.AskQuestion(OverwriteFilesMessage, new List<Internationalization.LocalizableString> { "Continue", "Cancel" }, "Cancel") == "Cancel")
					{
						return;
					}
				}

				foreach (MxImage mxImage in mxImages)
				{
					string fileName = mxImage.Name + "." + mxImage.GetFormat();
					string destinationPath = Path.Combine(selectedPath, fileName);
					byte[] imageData = mxImage.ImageData;
					this.fileSystem.WriteAllBytes(destinationPath, imageData);
				}
			}
			finally
			{
				this.fileSystem.RemoveAllowedPath(selectedPath);
			}
		}

		/// <summary>
		/// Wraps the name dialog in one undo step on the collection. Only the first image is used,
		/// which the exactly-one rule on the button makes the whole selection. CheckName receives a
		/// callback that renames the image through ObsoleteRename with ActionMode.Normal.
		/// </summary>
		private void Rename(IList<MxImage> images)
		{
			UndoManager.Do(this.imageCollection, "rename image", delegate
			{
				MxImage image = images.First();
				using (NameEditorForm nameEditorForm = new NameEditorForm("Rename Image", image.Name))
				{
					nameEditorForm.CheckName(n => image.ObsoleteRename(ActionMode.Normal, n)).ShowDialog();
				}
			});
		}

		/// <summary>
		/// Moves the selection to another image collection. The user chooses the target and is
		/// warned about name clashes, then renamed copies are made for the target. Finally, in one
		/// undo step on this collection, references are redirected and the originals deleted.
		/// Closing the selector or declining the warning returns with nothing changed.
		/// </summary>
		private void MoveImages(IList<MxImage> images)
		{
			SelectorResult<MxImageCollection> selectorResult = CommonSelectors.SelectDocument<MxImageCollection>(this.imageCollection, null, false);
			if (!selectorResult.HasValue)
			{
				return;
			}

			MxImageCollection targetCollection = selectorResult.Value;
			// The clash check uses case-sensitive ==, while the renaming below ignores case. A
			// name that differs only in case is therefore left out of the warning but still
			// renamed.
			List<MxImage> duplicateImages =
				(
				from i in targetCollection.Images
				where images.Any(i2 => i2.Name == i.Name)
				select i
				)
				.ToList();

			if (duplicateImages.Count > 0)
			{
				string message = "Some image names are already in use in the image collection '" + targetCollection.Name + "'. If you proceed, the moved images will be renamed. " + Environment.NewLine + Environment.NewLine + "The duplicate image names are: " + duplicateImages.Select(i => "'" + i.Name + "'").CommasAnd();
				if (!this.dialogs.AskConfirmation(message))
				{
					return;
				}
			}

			// Each new name is appended to this list, so two moved images also cannot end up with
			// the same name. For example, if Logo is already in the target, a moved logo gets
			// another unique name from GetUniqueNameIgnoreCase.
			List<string> existingNames = targetCollection.Images.Select(i => i.Name).ToList();
			Dictionary<MxImage, MxImage> newImages = new Dictionary<MxImage, MxImage>();
			images.ForEach(delegate (MxImage image)
			{
				// Copies are created for the target collection but are added to it only later,
				// inside the updater callback.
				MxImage mxImage = Replicator.MakeCopy(image, targetCollection);
				mxImage.UnsafeRename(Zenranix.Modeler.Utility.StringUtil.GetUniqueNameIgnoreCase(image.Name, existingNames));
				existingNames.Add(mxImage.Name);
				newImages.Add(image, mxImage);
			});

			// One rename per moved image, pointing each old identifier at the identifier of its
			// copy through newImages.
			List<IdentifierRename> renames = images.ToList().ConvertAll((MxImage i) => new IdentifierRename(i.Identifier, newImages[i].Identifier));

			IProject project = this.imageCollection.GetProject();
			IUpdater updater = this.updaterFactory.Create(project);

			// References are redirected and the copies added before the originals are deleted, all
			// inside this single undo step.
			UndoManager.Do(this.imageCollection, "delete moved images", delegate
			{
				IRenamer renamer = Zenranix.Modeler.Utility.DIContainer.ServiceLocator.Resolve<IRenamer>();
				renamer.RenameWithoutUndo(project, renames, delegate
				{
					updater.UpdateDocument(targetCollection, "move images", delegate
					{
						images.ForEach(i => targetCollection.AddImage(newImages[i]));
					}, null);
				}, null, true);

				foreach (MxImage mxImage in images)
				{
					this.imageCollection.DeleteImage(mxImage);
				}
			});
		}

		/// <summary>
		/// Searches usages of the first image only; the button is enabled only when exactly one
		/// image is selected.
		/// </summary>
		private void FindUsages(IList<MxImage> mxImages)
		{
			IIdentifiable identifier = mxImages[0];
			this.usageFinder.FindUsages(identifier);
		}

		private void DeleteObject(IList<MxImage> mxImages)
		{
			// The confirmation receives each selected image plus, for any image that is also an
			// IIdentifiableView, the object it views. Deletion runs only if ConfirmDelete returns
			// true.
			IEnumerable<IIdentifiable> objectsToDelete = mxImages.OfType<IIdentifiableView>().Select(v => v.GetIdentifiable()).Concat(mxImages);
			if (new Deleter(this.imageCollection, null, null).ConfirmDelete(objectsToDelete))
			{
				UndoManager.Do(this.imageCollection, "delete", delegate
				{
					foreach (MxImage mxImage in mxImages)
					{
						mxImage.Delete();
					}
				});
			}
		}

		/// <summary>
		/// Lets the user pick files, creates images from them under a cancellable progress
		/// operation, and adds them to the collection in one undo step, returning the added images.
		/// A null result from the file dialog gives an empty array and no undo step.
		/// </summary>
		private IEnumerable<MxImage> SelectAndAddImages()
		{
			const
			  string FileDialogFilter = "Image Files|.gif;.jpg;.jpeg;.png;.svg;" +
									":All Files|.*;";
			IEnumerable<string> fileNames = this.dialogs.OpenFiles("Add Image(s)", FileDialogFilter);
			if (fileNames == null)
			{
				return new MxImage[0];
			}
			IEnumerable<MxImage> newImages = new MxImage[0];
			UndoManager.Do(this.imageCollection, "add image(s)", delegate
			{
				// The images are added inside the progress callback, so adding and reading belong
				// to the same undo step.
				newImages = ProgressUtil.Do(reportsProgress: true, supportsCancellation: true, info =>
				{
					IList<MxImage> list = this.CreateImagesFromFiles(fileNames.ToArray(), info);
					list.ForEach(i => this.imageCollection.AddImage(i));
					return list;
				});
			});
			return newImages;
		}

		private string GetImageSizeString(MxImage image)
		{
			// Pixel dimensions as width x height, for example 640x480.
			return $"{image.Image.Width}x{image.Image.Height}";
		}

		/// <summary>
		/// Reads the files in order, reporting progress as i of the file count before each one, and
		/// collects the images it creates. Usages are collected once and reused for every file.
		/// Files that CreateImageFromFile rejects with null are skipped and leave no gap in the
		/// result.
		/// </summary>
		private IList<MxImage> CreateImagesFromFiles(string[] fileNames, IProgressInfo info)
		{
			IUsages usages = imageCollection.GetProject().CollectUsages();
			List<MxImage> list = new List<MxImage>();
			for (int i = 0; i < fileNames.Length; i++)
			{
				string fileName = fileNames[i];
				info.ReportMessage("Adding " + fileName + "...");
				info.ReportProgress(i, fileNames.Length);
				MxImage mxImage = this.CreateImageFromFile(usages, fileName);
				if (mxImage != null)
				{
					// For example, with a/Logo.png and b/logo.png, both base names are unique in
					// the collection. The second then clashes with the first when case is ignored,
					// so it is renamed against the collection's names plus those already in the
					// batch.
					if (list.Any(m => string.Equals(m.Name, mxImage.Name, StringComparison.OrdinalIgnoreCase)))
						mxImage.UnsafeRename(Zenranix.Modeler.Utility.StringUtil.GetUniqueNameIgnoreCase(mxImage.Name, imageCollection.GetImageNames().Concat(list.Select(m => m.Name))));
					list.Add(mxImage);
				}
			}
			return list;
		}

		/// <summary>
		/// Returns a new image for one file, or null when its bytes are not in a supported format.
		/// The name is the file's base name with invalid characters replaced, made unique against
		/// the collection. The format is detected from the bytes, not from the extension.
		/// </summary>
		private MxImage CreateImageFromFile(IUsages usages, string fileName)
		{
			string name = NameUtil.ReplaceInvalidChars(Path.GetFileNameWithoutExtension(fileName));
			// Uniqueness is checked against names already in the collection. Images from this
			// batch are added only after all files are read, so CreateImagesFromFiles renames a
			// file whose base name an earlier file of the batch took.
			string name2 = usages.GetUniqueName(name, imageCollection.GetImageNames(), (string n) => new ImageIdentifier(imageCollection.Identifier, n));
			// Path.GetDirectoryName returns null for a root path. ThrowIfNull guards that case
			// before the directory is opened.
			string directoryName = Path.GetDirectoryName(fileName).ThrowIfNull();
			// Read access is granted to the file's directory only for this read, and the finally
			// block revokes it even if reading fails.
			fileSystem.AddAllowedPath(directoryName);
			byte[] bytes;
			try
			{
				bytes = fileSystem.ReadAllBytes(fileName);
			}
			finally
			{
				fileSystem.RemoveAllowedPath(directoryName);
			}
			// A file that is not in a supported format is reported and skipped.
			MxImage mxImage = new MxImage(this.imageCollection, name2, bytes, MxImageFormatProvider.GetImageFormat(bytes));
			if (!supportedImageFormats.Contains(mxImage.ImageFormat))
			{
				this.dialogs.Info(string.Concat("The file '", fileName, "' does not contain an image in a supported format. The supported formats are: ", supportedImageFormats.Select(f => f.ToString()).CommasAnd(), "."));
				return null;
			}
			return mxImage;
		}
	}
}
