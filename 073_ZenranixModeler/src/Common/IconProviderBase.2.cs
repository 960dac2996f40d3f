/*
 * Serves icons for exactly one type, TObject. The object overloads check that the runtime type
 * matches and then pass the cast object to GetEtoIconInternal or GetIconInternal, which return
 * null unless a subclass overrides them. Every overload that takes a Type returns null.
 */
using System;
using System.Drawing;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Common
{
    public abstract class IconProviderBase<TObject> : ITypeIconProvider
    {
        public Type Type => typeof(TObject);

        public bool HasType(Type type) =>
            Type == type;

        public virtual int Weight => 0;

        public Eto.Drawing.Image GetEtoIcon(object obj)
        {
            // The type comparison is exact, so an instance of a subclass of TObject gets null
            // rather than an icon.
            if (Type != obj.GetType())
            {
                return null;
            }

            return GetEtoIconInternal((TObject)obj);
        }

        public Eto.Drawing.Image GetEtoIcon(Type type)
        {
            return null;
        }

        public Image GetIcon(object obj)
        {
            if (Type != obj.GetType())
            {
                return null;
            }

            return GetIconInternal((TObject)obj);
        }

        public Image GetIcon(Type type)
        {
            return null;
        }

        public Image GetIcon(Type type, IconSize iconSize)
        {
            return null;
        }

        protected virtual Eto.Drawing.Image GetEtoIconInternal(TObject obj)
        {
            return null;
        }

        protected virtual Image GetIconInternal(TObject obj)
        {
            return null;
        }
    }
}
