using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Find
{
    /// <summary>
    /// A plugable interface for a text query implementaiton
    /// </summary>
    [RegisterAll]
    public interface IFindTextQuery
    {
        /// <summary>
        /// Reports hits through the match callback, with the object and a string, instead of
        /// returning a list.
        /// </summary>
        void PerformQuery(IProject project, Action<IDocumentObject, string> match);

        /// <summary>
        /// Relative importance of this Provider.
        /// Default weight is 1.
        /// Provider with the lowest weight get's the highest precedence.
        /// </summary>
        float Weight { get; }
    }
}
