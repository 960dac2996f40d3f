/*
 * Defines a key member with the element name preset to ID and typed as integer, which validation
 * accepts for any entity.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// An template to help create a key.
    /// </summary>
    [ModelClassAttribute("WebServices", "DataIdAttributeImpl")]
    public class DataIdAttribute : DataMember
    {
        public DataIdAttribute(IDocumentObject container) : base(container)
        {
            ElementName = "ID";
            IsKey = true;
        }

        public override DataType DataType
        {
            get { return DataType.Integer; }
        }

        /// <summary>
        /// Returns true for any entity and either includeSystem value, so valid-only filters never
        /// drop this member.
        /// </summary>
        public override bool IsValid(IEntity entity, bool includeSystem = false)
        {
            return true;
        }
    }
}
