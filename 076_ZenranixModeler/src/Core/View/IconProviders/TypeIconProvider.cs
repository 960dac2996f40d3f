/*
 * Base for providers that map types to icons and images through dictionaries; subclasses supply
 * the icon table and may override the image table, which is empty by default.
 */
using Eto.Drawing;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.IconProviders
{
    public abstract class TypeIconProvider : ITypeIconProvider
    {
        protected abstract Dictionary<Type, Image> IconMapping { get; }

        public virtual int Weight => 0;

        public virtual Image? GetIcon(Type type)
            => IconMapping.GetOrDefault(type);
        
        public Image GetImage(Type type)
            => ImageMapping.GetOrDefault(type);

        protected virtual Dictionary<Type, Image> ImageMapping { get; } = new Dictionary<Type, Image>();
    }
}
