using Zenranix.Modeler.Core.VersionControl.Diffing;
using System.Collections.Generic;

namespace Zenranix.Modeler.DiffLib
{
    /// <summary>
    /// Interface for a simple class that renders a path from one ancestor unit to a descendant as a string.
    /// </summary>
    internal interface IPropertyPathRenderer
    {
        /// <summary>
        /// Renders the provided path.
        /// </summary>
        /// <param name="renderPath">The path from object to object.</param>
        /// <returns>A string representation of that path.</returns>
        string Render( IReadOnlyList<IPropertyPathStep> renderPath );
    }
}
