using System.Collections.Generic;
using Zenranix.Modeler.UIFramework.Properties;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    /// <summary>
    /// PropertyViewModel factory class.
    /// </summary>
    public interface IPropertyViewModelFactory
    {
        /// <summary>
        /// Returns a collection of PropertyViewModels that wrap the given collection of
        /// own properties (see <see cref="IPropertyCollection.OwnProperties"/>).
        /// </summary>
        /// <param name="propertyCollection">The given collection of own properties.</param>
        /// <returns>A collection of PropertyViewModels.</returns>
        IReadOnlyCollection<PropertiesPropertyViewModel> CreateViewModels(IPropertyCollection propertyCollection);
    }
}
