/*
 * A named, weighted category whose SubCategories property lets categories nest inside one another.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows.Actions {
    public interface IMicroflowActionCategory {
        string Name { get; }
        float Weight { get; }
        IEnumerable<IMicroflowActionCategory> SubCategories { get; }
    }
}
