#nullable enable

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Interface for views (i.e. canvas elements, toolbox elements) which can provide an <see cref="IIdentifiable"/>.
    /// </summary>
    public interface IIdentifiableView
    {
        /// <summary>
        /// Returns null when the view has nothing identifiable to offer.
        /// </summary>
        IIdentifiable? GetIdentifiable();
    }
}
