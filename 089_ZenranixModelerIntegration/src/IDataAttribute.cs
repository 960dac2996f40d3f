/*
 * Model interface for a published attribute member, linking an attribute identifier to the
 * resolved attribute and flagging system date-time attributes.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    [ModelInterface("Integration", "DataAttribute")]
    public interface IDataAttribute : IDataMember, IHasPublicDocumentation
    {
        AttributeIdentifier AttributeId { get; set; }
        IAttr Attribute { get; }
        bool IsSystemDateTimeAttribute { get; }
    }
}
