/*
 * Stored model of one RPC message part under an IRpcOperationElement, naming the part, a type and
 * an element.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	[ModelInterface("WebServices", "RpcMessagePartElement")]
	public interface IRpcMessagePartElement : IDocumentObject<IRpcOperationElement>
	{
		string PartName { get; set; }

		string TypeName { get; set; }

		string ElementName { get; set; }
	}
}
