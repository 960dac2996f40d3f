using System.Collections.Generic;

namespace Zenranix.Modeler.Core.View.Dashboard.StartingPoints
{
    /// <summary>
    /// A manager which is responsible for getting the <see cref="INewAppStartingPoint" />. It does this by aggregating
    /// all <see cref="INewAppStartingPointProvider" />s that are present.
    /// </summary>
    public interface INewAppStartingPointManager
    {
        /// <summary>
        /// Gets the available <see cref="INewAppStartingPoint" />s by aggregating all
        /// <see cref="INewAppStartingPointProvider" />s that are present.
        /// </summary>
        IReadOnlyList<INewAppStartingPoint> GetStartingPoints();
    }
}
