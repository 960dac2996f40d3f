/*
 * Rebuilds a flow call's parameter mappings so that they match the parameters of its target flow,
 * then postprocesses the call's element tree. An argument the user already set is kept by matching
 * the parameter name. A blank argument is filled from a variable in scope only when exactly one
 * compatible variable exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
	[Service]
	class FlowCallActionParameterMappingUpdater : IFlowCallActionParameterMappingUpdater
	{
		private readonly IPostprocessor postprocessor;

		public FlowCallActionParameterMappingUpdater([NotNull] IPostprocessor postprocessor)
		{
			if (postprocessor == null)
				throw new ArgumentNullException(nameof(postprocessor));
			this.postprocessor = postprocessor;
		}

		public void Update<TFlowCall, TFlowType>(TFlowCall call)
			where TFlowCall : IFlowCall<TFlowType>
			where TFlowType : IMicroflowBase
		{
			// The new list is built first because building it reads the old mappings; clearing
			// first would lose every existing argument.
			IEnumerable<IParameterMapping> updatedParameterMappings = GetUpdatedParameterMappings<TFlowCall, TFlowType>(call);
			call.ClearParameterMappings();
			foreach (var parameterMapping in updatedParameterMappings)
			{
				call.AddParameterMapping(parameterMapping);
			}
			postprocessor.PostprocessElementTree(call);
		}

		private static IEnumerable<IParameterMapping> GetUpdatedParameterMappings<TFlowCall, TFlowType>(TFlowCall call)
			where TFlowCall : IFlowCall<TFlowType>
			where TFlowType : IMicroflowBase
		{
			List<IParameterMapping> updatedParameterMappings = new List<IParameterMapping>();

			// If the target is missing or is not a TFlowType, the list stays empty, so Update
			// leaves the call with no mappings.
			if (call.TargetFlow is TFlowType microflow)
			{
				foreach (IMicroflowParameter parameter in microflow.GetParameters())
				{
					MicroflowExpression currentArgument = null;

					// Mappings are matched by name, so arguments survive when parameters are
					// reordered; mappings for parameters that no longer exist are dropped.
					IParameterMapping oldMapping = call.ParameterMappings.FirstOrDefault(p => p.ParameterId.Name == parameter.Name);

					if (oldMapping != null)
						currentArgument = oldMapping.Argument;

					if (currentArgument == null)
					{
						List<Variable> scopeVariables = call.FindContaining<MicroflowAction>().ScopeVariables
							.Where(scopeVar => scopeVar.DataType.CanBeUsedAs(microflow, parameter.Type))
							.ToList();

						// Only an unambiguous match is used: with zero, two or more compatible
						// variables the argument stays null. For example, a single compatible
						// variable named Order gives the argument "$Order".
						if (scopeVariables.Count == 1)
						{
							currentArgument = MicroflowExpression.FromString("$" + scopeVariables[0].Name);
						}
					}
					updatedParameterMappings.Add(call.CreateParameterMapping(parameter.Name, currentArgument));
				}
			}

			return updatedParameterMappings;
		}
	}
}
