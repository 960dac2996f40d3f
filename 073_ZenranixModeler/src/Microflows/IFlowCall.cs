/*
 * Call to a target flow that carries parameter mappings: CreateParameterMapping builds one from a
 * name and argument expression, AddParameterMapping takes one, and ClearParameterMappings removes
 * them.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Microflows
{
	/// <summary>
	/// TFlowType is covariant, so a call to a derived flow type can be used as a call to its base.
	/// </summary>
	public interface IFlowCall<out TFlowType> : IDocumentObject where TFlowType : IMicroflowBase
	{
		string Title { get; }
		TFlowType TargetFlow { get; }
		IEnumerable<IParameterMapping> ParameterMappings { get; }
		
		void ClearParameterMappings();
		void AddParameterMapping(IParameterMapping mapping);
		IParameterMapping CreateParameterMapping(string name, Expressions.MicroflowExpression argument);
	}
}
