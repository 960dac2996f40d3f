using Zenranix.Modeler.Controls.Overlay;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
#nullable enable

namespace Zenranix.Modeler.Common
{
    public interface IEntityPathContainerView
    {
        /// <summary>
        /// Typed access to the view element, available for convenience.
        /// </summary>
        IEntityPathContainer Element { get; }
        /// <summary>
        /// Returns a failed Result instead of a list when connector nodes cannot be provided.
        /// </summary>
        Result<IReadOnlyList<INode>> GetConnectorNodes();
    }
}
