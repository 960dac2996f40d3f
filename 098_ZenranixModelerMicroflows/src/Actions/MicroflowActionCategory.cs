/*
 * Holds a fixed category node with a name, a sort weight and subcategories. The two-argument
 * constructor uses an empty sequence, so SubCategories is not null from that path.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Microflows.Actions
{
    public class MicroflowActionCategory : IMicroflowActionCategory
    {
        public MicroflowActionCategory(string name, float weight)
        {
            Name = name;
            Weight = weight;
            SubCategories = Enumerable.Empty<IMicroflowActionCategory>();
        }

        public MicroflowActionCategory(string name, float weight, IEnumerable<IMicroflowActionCategory> subCategories)
        {
            Name = name;
            Weight = weight;
            SubCategories = subCategories;
        }

        public string Name { get; }

        public float Weight { get; }

        public IEnumerable<IMicroflowActionCategory> SubCategories { get; }
    }
}
