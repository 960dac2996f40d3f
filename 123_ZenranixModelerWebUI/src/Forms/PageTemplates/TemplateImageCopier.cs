/*
 * Moves the images a widget references into an image collection named AtlasImages in the widget's
 * module, and creates that collection when it is missing. Inside one updater call on the
 * collection, each image identifier in the widget's storage tree is pointed to a same-named image
 * already in the collection. If no such image exists, the image is resolved in the template
 * context, copied into the collection, and referenced there.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
	[Service]
	internal class TemplateImageCopier : ITemplateImageCopier
	{
		private const string IMAGE_COLLECTION_NAME = "AtlasImages";

		public void Copy(Widget targetWidget, IHasContext templateContext)
		{
			// Checking usages first means that widgets without images never cause a collection to
			// be created.
			if (!ContainsImages(targetWidget))
			{
				return;
			}

			MxImageCollection imageCollection =
				FindImageCollection(targetWidget.GetModule()) ?? CreateImageCollection(targetWidget.GetModule());

			// All identifier rewrites and image additions run inside this UpdateDocument call,
			// which is labelled "add new images".
			Zenranix.Modeler.Utility.DIContainer.ServiceLocator.ObsoleteResolve<IUpdaterFactory>().Create(targetWidget.GetProject()).UpdateDocument(imageCollection, "add new images",
				() => { FixImageIdentifiers(targetWidget, imageCollection, templateContext); });
		}

		private static bool ContainsImages(IStorageObject obj)
		{
			return Usages.Collect(obj).GetAllUsages()
					 .SelectMany(u => u.ToplevelIdentifiers)
					 .Any(i => i is ImageIdentifier);
		}

		private static MxImageCollection FindImageCollection(IModule module)
		{
			return module.GetDocuments<MxImageCollection>(false)
				.FirstOrDefault(collection => collection.Name == IMAGE_COLLECTION_NAME);
		}

		private static MxImageCollection CreateImageCollection(IModule module)
		{
			MxImageCollection imageCollection = new MxImageCollection(module, IMAGE_COLLECTION_NAME);
			module.AddDocument(imageCollection, false, false);
			return imageCollection;
		}

		private static void FixImageIdentifiers(IStorageObject targetWidget, MxImageCollection imageCollection,
			IHasContext templateContext)
		{
			targetWidget.ForEachStorageObjectDo<IStorageObject>(o =>
			{
				o.UpdateEachProperty<ImageIdentifier>(targetIdentifier =>
				{
					// Properties with no image stay empty.
					if (targetIdentifier == null)
					{
						return null;
					}

					// The match is by name only, so an image already in the collection is reused
					// even if it came from a different source.
					ImageIdentifier image = FindImageInCollection(targetIdentifier.Name, imageCollection);
					if (image != null)
					{
						return image;
					}

					// If the identifier cannot be resolved in the template context, null is stored
					// in the property.
					return CopyImageToCollection(targetIdentifier.Resolve(templateContext), imageCollection);
				});

				return true;
			}, false);
		}

		private static ImageIdentifier FindImageInCollection(string imageName, MxImageCollection imageCollection)
		{
			return imageCollection.Images.FirstOrDefault(image => image.Name == imageName).Apply(image => image.Identifier);
		}

		private static ImageIdentifier CopyImageToCollection(MxImage sourceImage, MxImageCollection imageCollection)
		{
			if (sourceImage == null)
			{
				return null;
			}

			// The copy is made for the target collection and then added to it, so the returned
			// identifier refers to the collection's own image.
			MxImage img = sourceImage.MakeCopy(imageCollection);
			imageCollection.AddImage(img);
			return img.Identifier;
		}
	}
}
