/*
 * One parameter of a published operation, owned by PublishedOperation. It points to a microflow
 * parameter by identifier, and carries a data type, exposed entity names, optional and nillable
 * flags, and a data entity. UpdateDataType takes a caller-supplied list of message strings, and
 * GetDataEntityNode returns a node for the data entity.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    [ModelInterface("Integration", "PublishedParameter")]
    public interface IPublishedParameter : IDocumentObject<PublishedOperation>
        , ICheckable, IHasUsages
    {
        DataType Type { get; set; }
        IMicroflowParameter Parameter { get; }

        DataEntityNode GetDataEntityNode();

        void UpdateDataType(IList<string> messages);

        void UpdateNames();

        MicroflowParameterIdentifier ParameterId { get; set; }
        string EntityExposedName { get; set; }
        bool IsOptional { get; set; }
        bool IsNillable { get; set; }
        string EntityExposedItemName { get; set; }
        IDataEntity DataEntity { get; set; }
    }
}
