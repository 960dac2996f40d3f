/*
 * Resolves icons for objects and types by asking registered providers in order of ascending
 * Weight, so a lower weight takes priority. For an object, providers registered for its exact
 * runtime type are tried first, then the type providers for that type, then the extension icon
 * provider; the first non-null icon wins and is made semi-transparent only when asked.
 */
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.IconProviders
{
    [Service]
    public class IconManager : IIconManager
    {
        private readonly IEnumerable<ITypeIconProvider> typeIconProviders;
        private readonly IEnumerable<IObjectIconProvider> objectIconProviders;
        private readonly IExtensionIconProvider extensionIconProvider;
        private readonly IImageEditor imageEditor;

        public IconManager(IEnumerable<ITypeIconProvider> typeIconProviders, IEnumerable<IObjectIconProvider> objectIconProviders, IExtensionIconProvider extensionIconProvider, IImageEditor imageEditor)
        {
            this.typeIconProviders = typeIconProviders;
            this.objectIconProviders = objectIconProviders;
            this.extensionIconProvider = extensionIconProvider;
            this.imageEditor = imageEditor;
        }

        private IEnumerable<ITypeIconProvider> GetTypeIconProviders()
        {
            return typeIconProviders.OrderBy(p => p.Weight);
        }
        
        private IEnumerable<IObjectIconProvider> GetObjectIconProviders(
            [NotNull] object obj)
        {
            // Only providers whose Type equals the object's runtime type are asked; providers for
            // base classes are skipped.
            return objectIconProviders.Where(p => p.Type == obj.GetType()).OrderBy(p => p.Weight);
        }

        public Image? GetIcon(object obj, bool makeSemiTransparent = false)
        {
            // The type lookup is called with false so transparency is applied once, at the end,
            // whichever source supplied the icon.
            Image? iconImage =
                GetObjectIconProviders(obj).Select(p => p.GetIcon(obj)).FirstOrDefault(i => i != null) ??
                GetIcon(obj.GetType(), false) ??
                extensionIconProvider.GetIcon(obj).ValueOrDefault();

            return MakeSemiTransparentIfRequired(iconImage, makeSemiTransparent);
        }

        public Image? GetIcon(Type type, bool makeSemiTransparent = false)
        {
            // Providers are asked lazily; those after the first one that returns an icon are not
            // called.
            Image? iconImage = GetTypeIconProviders().Select(p => p.GetIcon(type))
                                                     .FirstOrDefault(i => i != null);

            return MakeSemiTransparentIfRequired(iconImage, makeSemiTransparent);
        }

        public Image? GetImage(Type type, bool makeSemiTransparent = false)
        {
            Image? image = GetTypeIconProviders()
                           .Select(p => p.GetImage(type))
                           .FirstOrDefault(i => i != null);

            return MakeSemiTransparentIfRequired(image, makeSemiTransparent);
        }

        private Image? MakeSemiTransparentIfRequired(Image? image, bool makeSemiTransparent)
        {
            // A null image is still passed to the image editor when transparency is requested.
            return makeSemiTransparent ? imageEditor.MakeSemiTransparent(image) : image;
        }
    }
}
