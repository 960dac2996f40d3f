/*
 * Flattens the entity sets of every entity container in an EDMX model into one sequence.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Integration
{
    public static class EdmxModelExtensions
    {
        public static IEnumerable<IEdmxEntitySet> EntitySets(this IEdmxModel model)
        {
            return model.EntityContainers.SelectMany(container => container.EntitySets);
        }
    }
}
