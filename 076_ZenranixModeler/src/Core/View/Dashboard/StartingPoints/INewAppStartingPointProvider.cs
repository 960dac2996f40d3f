using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Dashboard.StartingPoints
{
    /// <summary>
    /// A provider for <see cref="INewAppStartingPoint" />s, which will be automatically registered
    /// </summary>
    [RegisterAll]
    public interface INewAppStartingPointProvider
    {
        /// <summary>
        /// Gets the available <see cref="INewAppStartingPoint" /> 
        /// </summary>
        IReadOnlyList<INewAppStartingPoint> GetStartingPoints();
    }
}
