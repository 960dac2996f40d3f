/*
 * Binds the EntityStructures$EntityStructure model class to an MxSchema subtype that adds no data
 * of its own. Its private constructor, marked UsedImplicitly, creates an instance with an empty
 * name.
 */
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("EntityStructures", "EntityStructure")]
    public class OldEntityStructure : MxSchema
    {
        public OldEntityStructure(IFolder container, string name) : base(container, name)
        {
        }

        [UsedImplicitly]
        private OldEntityStructure(IFolder container) : this(container, "")
        {
        }
    }
}
