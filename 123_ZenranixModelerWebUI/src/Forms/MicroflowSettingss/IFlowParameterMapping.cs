using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Pages;


namespace Zenranix.Modeler.WebUI.Forms.MicroflowSettingss
{
	/// <summary>
	/// Shared contract for microflow and nanoflow parameter mappings; both identify their parameter
	/// as an IMicroflowParameter.
	/// </summary>
	public interface IFlowParameterMapping : IPageVariableMapping<IMicroflowParameter>
	{
		MicroflowExpression Expression { get; set; }
	}

	/// <summary>
	/// What the flow parameter mappings share (an extension: the net48 runtime has no interface
	/// method bodies); their IPageVariableContainer.CanUseVariable calls it.
	/// </summary>
	public static class FlowParameterMappingExtensions
	{
		/// <summary>
		/// Variables from a data source are never offered, even when their type matches the
		/// parameter.
		/// </summary>
		public static bool CanUseFlowVariable(this IFlowParameterMapping mapping, PageVariable variable)
		{
			return variable.Source != PageVariableSource.DataSource
			       && PageVariableMappingUtil.MatchesVariableType<IMicroflowParameter>(mapping, variable);
		}
	}
}
