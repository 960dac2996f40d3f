/*
 * Identifies an attribute by the identifier of its entity plus its own name. It parses that form
 * from stored text and gives the set of attributes in which the name is resolved.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    [UINameAttribute("Attribute")]
    public class AttributeIdentifier : IdentifierWithParent<AttributeIdentifier, IAttr, IEntity>
    {
        public AttributeIdentifier(EntityIdentifier entityId, string attributeName) : base(entityId, attributeName)
        {
        }

        [FromStorage]
        public static AttributeIdentifier FromString(string text)
        {
            // Parsing expects the parent levels module and then entity before the attribute name.
            return Identifier.FromString<AttributeIdentifier>(text, new System.Type[]
            {
                typeof(ModuleIdentifier),
                typeof(EntityIdentifier)
            });
        }

        protected override IEnumerable<IAttr> GetObjectsInSameScope(IEntity parent)
        {
            // The scope for resolving the name is the parent entity's attributes as returned by
            // GetAttributes(false, true, true).
            return parent.GetAttributes(false, true, true);
        }
    }
}
