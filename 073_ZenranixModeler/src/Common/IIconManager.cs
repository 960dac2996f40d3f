/*
 * Looks up Eto images for an object or for a type, with an option to make them semi-transparent.
 */
using System;
using System.Collections.Concurrent;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
    public interface IIconManager
    {
        /// <summary>
        /// Every lookup here may return null, so callers must handle a missing image.
        /// </summary>
        [return:CanBeNull]
        Image GetIcon([NotNull] object obj, bool makeSemiTransparent = false);

        [return: CanBeNull]
        Image GetIcon(Type type, bool makeSemiTransparent = false);
        
        [return: CanBeNull]
        Image GetImage(Type type, bool makeSemiTransparent = false);
    }
}
