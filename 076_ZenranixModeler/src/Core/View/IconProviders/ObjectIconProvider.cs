/*
 * Adapts a typed icon callback to the untyped interface, answering null for any object whose
 * runtime type is not exactly TObject, subclasses included.
 */
using Eto.Drawing;

namespace Zenranix.Modeler.Core.View.IconProviders
{
    public abstract class ObjectIconProvider<TObject> : IObjectIconProvider where TObject : class
    {
        public abstract Image? GetIcon(TObject obj);

        public virtual int Weight => 0;

        public Type Type => typeof(TObject);
        
        Image? IObjectIconProvider.GetIcon(object obj)
        {
            if (obj.GetType() != Type)
                return null;
            return GetIcon((TObject) obj);
        }
    }
}
