/*
 * Joins two entity paths by appending the second path's steps, in order, onto the first.
 */
namespace Zenranix.Modeler.WebUI.Export.Util {
    using System.Linq;
    using Zenranix.Modeler.DomainModels.Paths;

    static class EntityPathExtensions {
        public static EntityPath Combine(this EntityPath first, EntityPath second) {
            // If second has no steps, Aggregate returns first itself.
            return second.Steps.Aggregate(first, (pathSoFar, step) => pathSoFar.AddStep(step));
        }
    }
}
