/*
 * View contract combining IConnectorTarget and IDragDropTarget that exposes its underlying
 * IAttributePathContainer.
 */
namespace Zenranix.Modeler.DomainModels.Paths
{
	using Zenranix.Modeler.Common;

	/// <summary>
	/// Interface IAttributePathContainerView
	///</summary>
	public partial interface IAttributePathContainerView
		:
			IConnectorTarget,
			IDragDropTarget
	{
		IAttributePathContainer Element { get; }
	}
}
