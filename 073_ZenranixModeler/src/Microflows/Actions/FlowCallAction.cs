/*
 * Contracts for actions that call another flow: the updater's generic Update works on a flow call,
 * and the action exposes its call plus return variable settings.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Action = Zenranix.Modeler.Microflows.ActionActivity;

namespace Zenranix.Modeler.Microflows.Actions
{
	public interface IFlowCallActionParameterMappingUpdater
	{
		void Update<TFlowCall, TFlowType>(TFlowCall flowCall)
			where TFlowCall : IFlowCall<TFlowType> where TFlowType : IMicroflowBase;
	}

	/// <summary>
	/// TFlowCall is covariant, so an action typed with a derived call type can stand in for one
	/// typed with its base call type.
	/// </summary>
	public interface IFlowCallAction<out TFlowCall, TFlowType> : IMicroflowAction
		where TFlowCall : IFlowCall<TFlowType> where TFlowType : IMicroflowBase
	{
		TFlowCall FlowCall { get; }

		string VariableName { get; set; }
		bool UseReturnVariable { get; set; }
		bool HasReturnVariable { get; }
	}
}
