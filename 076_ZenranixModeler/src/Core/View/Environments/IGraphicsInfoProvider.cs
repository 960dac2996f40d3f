/*
 * Internal contract returning a read-only list of GraphicsCardInfo entries.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Core.View.Environments
{
    internal interface IGraphicsInfoProvider
    {
        IReadOnlyList<GraphicsCardInfo> GetGraphicsCardInfo();
    }
}
