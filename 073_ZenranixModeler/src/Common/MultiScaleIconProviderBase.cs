/*
 * Adds per-type factories that build a System.Drawing image for a requested IconSize;
 * GetIcon(Type, IconSize) calls the factory, or returns null for an unmapped type. TypeIconMapping
 * starts empty, so the unsized lookup finds nothing unless a subclass fills it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Common
{
    public abstract class MultiScaleIconProviderBase : IconProviderBase
    {
        protected override Dictionary<Type, System.Drawing.Image> TypeIconMapping { get; } =
            new Dictionary<Type, System.Drawing.Image>();

        protected abstract Dictionary<Type, Func<IconSize, Image>> TypeIconWithSizeMapping { get; }

        public override Image GetIcon(Type type, IconSize iconSize)
        {
            if (!TypeIconWithSizeMapping.ContainsKey(type))
            {
                return null;
            }

            return TypeIconWithSizeMapping[type](iconSize);
        }
    }
}
