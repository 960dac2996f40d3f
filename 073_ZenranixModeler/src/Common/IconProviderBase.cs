/*
 * Looks icons up in two dictionaries that subclasses supply: one maps a type to an Eto image, the
 * other to a System.Drawing image. A lookup returns the mapped image, or null for a type that is
 * not mapped. HasType checks only the Eto map, so a type present only in TypeIconMapping reports
 * false. GetEtoIcon(object) looks up the object's runtime type, while GetIcon(object) returns null
 * whatever the maps hold.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Common
{
    public abstract class IconProviderBase : ITypeIconProvider
    {
        protected abstract Dictionary<Type, Eto.Drawing.Image> TypeEtoIconMapping { get; }
        protected abstract Dictionary<Type, System.Drawing.Image> TypeIconMapping { get; }

        public Type Type => null;

        public bool HasType(Type type) =>
            TypeEtoIconMapping.ContainsKey(type);

        public virtual int Weight => 0;

        public Eto.Drawing.Image GetEtoIcon(object storageObject)
        {
            return GetEtoIcon(storageObject.GetType());
        }

        public Eto.Drawing.Image GetEtoIcon(Type type)
        {
            if (!TypeEtoIconMapping.ContainsKey(type))
            {
                return null;
            }

            return TypeEtoIconMapping[type];
        }

        public Image GetIcon(object obj)
        {
            return null;
        }

        public Image GetIcon(Type type)
        {
            if (!TypeIconMapping.ContainsKey(type))
            {
                return null;
            }

            return TypeIconMapping[type];
        }

        public virtual Image GetIcon(Type type, IconSize iconSize)
        {
            return null;
        }

        /// <summary>
        /// Callers through ITypeIconProvider get the Eto image from GetIcon(Type), unlike the
        /// public GetIcon(Type), which reads TypeIconMapping. GetLegacyIcon routes to the sized
        /// overload, which subclasses may override.
        /// </summary>
        Eto.Drawing.Image ITypeIconProvider.GetIcon(Type type) => GetEtoIcon(type);

        Image ITypeIconProvider.GetLegacyIcon(Type type, IconSize iconSize) => GetIcon(type, iconSize);
    }
}
