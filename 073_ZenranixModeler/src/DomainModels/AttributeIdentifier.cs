/*
 * Identifies an attribute as a named child of an entity, whose identifier is passed as the parent.
 * The static FromString parses a stored text form, and GetObjectsInSameScope gives the base class
 * the parent entity's attributes.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

namespace Zenranix.Modeler.DomainModels
{
    [UINameAttribute("Attribute")]
    public class AttributeIdentifier : IdentifierWithParent<AttributeIdentifier, IAttr, IEntity>
    {
        #region Constructors
        public AttributeIdentifier(EntityIdentifier entityId, string attributeName) : base(entityId, attributeName)
        {
        }
        #endregion
        #region Public methods
        [FromStorageAttribute]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called using reflection.")]
        public static AttributeIdentifier FromString(string text)
        {
            // The two types give the chain of parent identifiers expected in the text, module
            // first, then entity.
            return Identifier.FromString<AttributeIdentifier>(text, typeof(ModuleIdentifier), typeof(EntityIdentifier));
        }

        protected override IEnumerable<IAttr> GetObjectsInSameScope(IEntity parent)
        {
            // Returns the entity's attributes, with the three flags passed as GetAttributes
            // defines them.
            return parent.GetAttributes(false, true, true);
        }
        #endregion
    }
}
