/*
 * Declares a microflow action that calls an app service action. Arguments are passed through
 * parameter mappings, and the result can be stored in a named variable. BuildParameterMappings and
 * SetParameterMappings are the two ways to change those mappings.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.MicroFlows.Actions;

namespace Zenranix.Modeler.Integration.AppServices
{
	public interface IAppServiceCallAction : IMicroflowAction, IMaybeVariableSource
	{
		IAppServiceAction AppServiceAction { get; }
		IEnumerable<IAppServiceActionParameterMapping> ParameterMappings { get; }
		bool UseVariable { get; set; }
		string VariableName { get; set; }
		DataType VariableDataType { get; }
		void BuildParameterMappings();
		void SetParameterMappings(IEnumerable<IAppServiceActionParameterMapping> newParameterMappings);
	}
}
