using System;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.IconProviders
{
    /// <summary>
    /// All implementations are registered and ordered by Weight. GetIcon may return null when no
    /// image applies.
    /// </summary>
    [RegisterAll]
    public interface IObjectIconProvider
    {
        /// <summary>
        /// Type of Object to match with order importance
        /// </summary>
        Type Type { get; }

        /// <summary>
        /// Order in which this iconprovider should be evaluated
        /// </summary>
        int Weight { get; }

        /// <summary>
        /// Gets image for object
        /// </summary>
        [CanBeNull]
        Image GetIcon(object obj);
    }
}
