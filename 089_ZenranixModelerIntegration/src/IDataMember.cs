/*
 * Model interface shared by the exposed data members. It covers the exposed name, summary and
 * description, optional, nillable and key settings, sortable and filterable flags, and the data
 * type. A member can also look up the published parameter, operation and resource it sits in,
 * compare itself with another member, and refresh its exposed names.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    [ModelInterface("Integration", "DataMember")]
    public interface IDataMember : IDocumentObject<IDocumentObject>, ICheckable
    {
        string ExposedName { get; set; }
        string GetExposedName();
        string Summary { get; }
        string Description { get; }
        bool IsOptional { get; set; }
        bool IsNillable { get; set; }
        bool IsKey { get; set; }
        bool IsSortable { get; }
        bool IsFilterable { get; }
        DataType DataType { get; }
        bool IsParameter { get; }
        IPublishedParameter GetPublishedParameter();
        PublishedOperation GetPublishedOperation();
        IPublishedResource GetPublishedResource();
        Identifier DataMemberId { get; }
        bool Compare(IDataMember otherDataMember);
        bool RefreshExposedNames();
    }
}
