/*
 * Extension methods that wrap an Eto image in an Icon tagged with one of five IconSize values, so
 * callers can write image.HalfSize() and the like instead of building the Icon themselves.
 */
using System;
using Eto.Drawing;

namespace Zenranix.Modeler.Theming
{
    public static class EtoIconResizer
    {
        /// <summary>
        /// These methods do no pixel work themselves; any resizing is left to Icon and IconSize.
        /// </summary>
        public static Icon HalfSize(this Eto.Drawing.Image image)
        {
            return new Icon(image, IconSize.Half);
        }

        public static Icon DefaultSize(this Eto.Drawing.Image image)
        {
            return new Icon(image, IconSize.Normal);
        }

        public static Icon OneAndAHalfSize(this Eto.Drawing.Image image)
        {
            return new Icon(image, IconSize.OneAndAHalf);
        }

        public static Icon DoubleSize(this Eto.Drawing.Image image)
        {
            return new Icon(image, IconSize.Double);
        }

        public static Icon QuadrupleSize(this Eto.Drawing.Image image)
        {
            return new Icon(image, IconSize.Quadruple);
        }
    }
}
