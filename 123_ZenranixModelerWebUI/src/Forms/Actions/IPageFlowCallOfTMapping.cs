using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
	/// <summary>
	/// The page that is called by the current <see cref="IPageFlowCall{TMapping}"/> as a flow (part of the current <see cref="ClientAction"/>)
	/// </summary>
	public interface IPageFlowCall<TMapping> : IDocumentObject
		where TMapping : IFlowParameterMapping
	{
		/// <summary>
		/// Identifier of the called flow
		/// </summary>
		IIdentifier<Microflows.IMicroflowBase> FlowId { get; }

		/// <summary>
		/// Mapping of parameters
		/// </summary>
		IList<TMapping> FlowParameterMappings { get; }

		/// <summary>
		/// Kind of flow document that may be selected as the called flow for this call.
		/// </summary>
		IDocumentType AllowedFlowType { get; }

		/// <summary>
		/// Builds a mapping entry for one parameter of the called flow; the caller adds it to
		/// FlowParameterMappings.
		/// </summary>
		TMapping CreateMapping(IIdentifier parameterId);
	}
}
