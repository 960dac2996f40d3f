/*
 * Named stored RPC operation under an IOperationInfo; parts are exposed read-only, added through
 * AddRpcMessagePartElement, and CreateSchemaElement yields an ISchemaElement.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	[ModelInterface("WebServices", "RpcOperationElement")]
	public interface IRpcOperationElement : IDocumentObject<IOperationInfo>, INamedDocumentObject
	{
		ReadOnlyList<RpcMessagePartElement> MessagePartElements { get; }

		void AddRpcMessagePartElement(RpcMessagePartElement rpcMessagePartElement);

		ISchemaElement CreateSchemaElement();
	}
}
