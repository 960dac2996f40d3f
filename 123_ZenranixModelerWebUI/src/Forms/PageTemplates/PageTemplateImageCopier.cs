/*
 * Copies the images that a widget taken from a page template refers to into the module that now
 * holds the widget. Copy first checks whether any usage of the widget names an image, and returns
 * early if none does. Otherwise it finds or adds a module document named PageTemplateImages. Then,
 * inside one updater call on that collection, it rewrites every ImageIdentifier property in the
 * widget's storage tree. Each identifier is pointed at an image of the same name already in the
 * collection, or else at a new copy of the image resolved in the template's context.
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
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
    static class PageTemplateImageCopier
    {
        private const string IMAGE_COLLECTION_NAME = "PageTemplateImages";

        public static void Copy([NotNull] Widget targetWidget, IHasContext pageTemplateContext)
        {
            if (!ContainsImages(targetWidget))
            {
                return;
            }

            // The collection is added to the module here, before the updater call that fills it.
            // Later copies into the same module find it again by name.
            var imageCollection = FindImageCollection(targetWidget.GetModule()) ?? CreateImageCollection(targetWidget.GetModule());

            Zenranix.Modeler.Utility.DIContainer.ServiceLocator.ObsoleteResolve<IUpdaterFactory>().Create(targetWidget.GetProject())
                .UpdateDocument(imageCollection, "add new images", () => FixImageIdentifiers(targetWidget, imageCollection, pageTemplateContext));
        }

        private static bool ContainsImages(IStorageObject obj)
        {
            return Usages.Collect(obj).GetAllUsages().SelectMany(u => u.ToplevelIdentifiers).Any(i => i is ImageIdentifier);
        }

        private static MxImageCollection FindImageCollection(IModule module)
        {
            return module.GetDocuments<MxImageCollection>().FirstOrDefault(collection => collection.Name == IMAGE_COLLECTION_NAME);
        }

        private static MxImageCollection CreateImageCollection(IModule module)
        {
            var imageCollection = new MxImageCollection(module, IMAGE_COLLECTION_NAME);
            module.AddDocument(imageCollection);
            return imageCollection;
        }

        private static void FixImageIdentifiers(IStorageObject targetWidget, MxImageCollection imageCollection, IHasContext pageTemplateContext)
        {
            targetWidget.ForEachStorageObjectDo<IStorageObject>(o =>
            {
                // Null identifiers stay null. Matching is by image name only, so an image already
                // in the collection is used instead of the template's own image of that name. When
                // the template image can't be resolved, the property becomes null.
                o.UpdateEachProperty<ImageIdentifier>(targetIdentifier => targetIdentifier == null ? null : FindImageInCollection(targetIdentifier.Name, imageCollection)
                                                                                                            ?? CopyImageToCollection(targetIdentifier.ApplyResolve<MxImage>(pageTemplateContext), imageCollection));
                return true;
            });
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

            // The copy is made for this collection and then registered with it, and its identifier
            // replaces the template's identifier.
            var newImage = sourceImage.MakeCopy(imageCollection);
            imageCollection.AddImage(newImage);
            return newImage.Identifier;
        }
    }
}
