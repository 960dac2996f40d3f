using System;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.IconProviders
{

    /// <summary>
    /// Registered like IObjectIconProvider; both GetIcon and GetImage may return null for a type.
    /// </summary>
    [RegisterAll]
    public interface ITypeIconProvider
    {
        int Weight { get; }

        [CanBeNull]
        Image GetIcon(System.Type type);

        /// <summary>
        /// Returns an image that can be displayed for the given type if available (e.g. for VIEWMODELs).
        /// </summary>
        [CanBeNull]
        Image GetImage(System.Type type);
    }

}
