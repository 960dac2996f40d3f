/*
 * Extension methods that validate a code action call and resolve entities for the call's type
 * parameters. Check runs its steps in a fixed order and stops early when a result would make later
 * steps meaningless: first a missing action, then arguments that do not match the action's
 * parameters. After that it checks the variable name and each mapping, and runs
 * CheckTypeParameters and CheckReturnType only when every argument is filled in.
 * CheckTypeParameters gets its entities through GetArgumentEntities. GetEntityIdForTypeParameter
 * resolves entities the same way, but postprocesses each value first and returns only the first
 * entity found.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.CodeActions.CallActions
{
	public static class CodeActionCallActionUtil
	{
		/// <summary>
		/// Checks the code action call: action, arguments, variable name, type parameters and return type
		/// </summary>
		public static void Check<TAction, TParameter, TMapping>(this ICodeActionCallAction<TAction, TParameter, TMapping> callAction, IProblems problems) 
			where TAction : ICodeAction where TParameter : class, ICodeActionParameter where TMapping : class, ICodeActionParameterMapping<TParameter>
		{
			var action = callAction.Action;

			// Without an action there is nothing to compare the arguments against, so only the
			// required-property error is reported and every later check is skipped.
			if (action == null)
			{
				problems
					.AddError(ProblemDescriptions.CE0166__PROPERTY_REQUIRED(Description.Type(typeof (TAction))))
					.At(callAction);
				return;
			}

			// Passing true lets optional parameters stay unmapped and tolerates a count mismatch.
			// The error is attached to both the call and the action, and checking stops because
			// the mappings no longer line up with the parameters.
			if (!CheckParameters(callAction, true))
			{
				var actionName = Description.TypeAndName(action);

				problems
					.AddError(ProblemDescriptions.CE0115__ARGUMENTS_PASSED_TO_DOCUMENT_DO_NOT_MATCH_EXPECTED_PARAMETERS_AND_NEED_TO_BE_REFRESHED(actionName))
					.At(callAction)
					.At(action);
				return;
			}

			var selectedReturnType = callAction.ReturnType;
			// A non-void return needs a variable to store the result. This error does not stop the
			// remaining checks.
			if (!selectedReturnType.IsVoid && string.IsNullOrWhiteSpace(callAction.VariableName))
			{
				problems
					.AddError(ProblemDescriptions.CE0112__VARIABLE_NAME_PROPERTY_REQUIRED__MICROFLOWCALLACTION)
					.At(callAction);
			}

			foreach (var parameterMapping in callAction.ParameterMappings)
			{
				parameterMapping.Check(problems);
			}

			// An argument that is not filled in gives no entity to infer from, so the type
			// parameter and return type checks are skipped while any argument is empty.
			if (callAction.ParameterMappings.Any(pm => !pm.Value.IsFilledIn))
			{
				return;
			}

			CheckTypeParameters(callAction, problems, action);

			CheckReturnType(callAction, problems, action);
		}

		private static void CheckTypeParameters<TAction, TParameter, TMapping>(this ICodeActionCallAction<TAction, TParameter, TMapping> callAction, IProblems problems, TAction action) 
			where TAction : ICodeAction where TParameter : class, ICodeActionParameter where TMapping : class, ICodeActionParameterMapping<TParameter>
		{
			foreach (var typeParameter in action.TypeParameters)
			{
				// Collects every parameter whose type refers to this type parameter. All of their
				// arguments must resolve to a single entity.
				var parames = action.Parameters.Where(p => p.Type.GetTypeParameter() == typeParameter).ToList();
				var entities = callAction.GetArgumentEntities(parames).ToList();

				// ToSet collapses duplicates. For example, two arguments that both resolve to
				// Customer give one element and pass, while Customer and Order give two and
				// produce CE2239, which lists the parameter names and the distinct entities joined
				// with " and ".
				if (entities.ToSet().Count > 1)
				{
					problems.AddError(ProblemDescriptions.CE2239__FOLLOWING_ARGUMENTS_SHOULD_HAVE_SAME_ENTITY_TYPE_HOWEVER_MORE_THAN_ENTITY_TYPE_BEING_PASSED_NAMELY(parames.Select(p => p.Name).CommasAnd(" and "), entities.Distinct().Select(e => $"{e}").CommasAnd(" and ")))
						.At(callAction);
				}
			}
		}

		private static void CheckReturnType<TAction, TParameter, TMapping>(this ICodeActionCallAction<TAction, TParameter, TMapping> callAction, IProblems problems, TAction action) 
			where TAction : ICodeAction where TParameter : class, ICodeActionParameter where TMapping : class, ICodeActionParameterMapping<TParameter>
		{
			// Only an unknown return type is reported. The detail text points at the parameters
			// that share the return type's type parameter.
			if (callAction.ReturnType.IsUnknown)
			{
				var detailMessage = "";
				var returnTypeParameter = action.ReturnType.GetTypeParameter();
				var parameterList = action.Parameters.Where(p => p.Type.GetTypeParameter() == returnTypeParameter).ToList();
				if (parameterList.Any())
				{
					var parameterNames = parameterList.Select(p => p.Name).CommasAnd(" and ");
					// With one matching parameter named a, the text reads "the following
					// parameter: a". Two or more switch to "at least one of the following
					// parameters". With none, the detail stays empty.
					var label = (parameterList.Count > 1) ? "at least one of the following parameters" : "the following parameter";
					detailMessage = $" Please use a value other than 'empty' for {label}: {parameterNames}.";
				}
				problems
					.AddError(ProblemDescriptions.CE7128__RETURN_TYPE_CANNOT_DETERMINED_FROM_ARGUMENTS(detailMessage))
					.At(callAction, "Return type");
			}
		}

		private static IEnumerable<EntityIdentifier> GetArgumentEntities<TAction, TParameter, TMapping>(this ICodeActionCallAction<TAction, TParameter, TMapping> callAction, IEnumerable<ICodeActionParameter> parameters) 
			where TAction : ICodeAction where TParameter : class, ICodeActionParameter where TMapping : class, ICodeActionParameterMapping<TParameter>
		{
			// One expression context, built from the call as a microflow action, is shared by all
			// parameters.
			var expressionContext = (callAction as IMicroflowAction).CreateExpressionContext();

			foreach (var parameter in parameters)
			{
				// Mappings are matched by Parameter reference here, whereas CheckParameters
				// matches by name. A parameter with no mapping, or whose value yields no entity,
				// adds nothing, so the result can be shorter than parameters.
				var entity = callAction.ParameterMappings.FirstOrDefault(m => m.Parameter == parameter)?.Value.GetEntityId(expressionContext);
				if (entity != null) { yield return entity; }
			}
		}

		public static bool CheckParameters<TAction, TParameter, TMapping>(this ICodeActionCallAction<TAction, TParameter, TMapping> callAction, bool allowUnmappedOptionalParams = false) 
			where TAction : ICodeAction where TParameter : class, ICodeActionParameter where TMapping : class, ICodeActionParameterMapping<TParameter>
		{
			// With no action, the call is consistent only if it has no mappings left.
			if (callAction.Action == null) { return !callAction.ParameterMappings.Any(); }

			// Without the allowance, the mapping count must equal the parameter count exactly.
			// With it, the count may differ and the loop decides.
			if (callAction.ParameterMappings.Count != callAction.Action.Parameters.Count && !allowUnmappedOptionalParams) { return false; }

			foreach (var parameter in callAction.Action.Parameters)
			{
				// Mappings are looked up by parameter name.
				var mapping = callAction.ParameterMappings.FirstOrDefault(m => m.Parameter.Name == parameter.Name);

				if (mapping == null)
				{
					// A missing mapping is accepted only for a parameter that is not required, and
					// only when allowed.
					if (allowUnmappedOptionalParams && !parameter.IsRequired) { continue; }
					return false;
				}

				// The mapping's value must have the same runtime class as the default value the
				// parameter's type creates. A parameter whose kind changed therefore makes the
				// mapping stale.
				var idType = parameter.Type.CreateValue().GetType();
				if (mapping.Value.GetType() != idType) { return false; }
			}
			return true;
		}

		public static EntityIdentifier GetEntityIdForTypeParameter<TAction, TParameter, TMapping>(this ICodeActionCallAction<TAction, TParameter, TMapping> callAction, ICodeAction codeAction, TypeParameter typeParameter) 
			where TAction : ICodeAction where TParameter : class, ICodeActionParameter where TMapping : class, ICodeActionParameterMapping<TParameter>
		{
			// Parameters are searched in declaration order. The first one whose argument resolves
			// to an entity wins, and null means none did.
			var parameters = codeAction.Parameters.Where(p => p.Type.GetTypeParameter() == typeParameter);
			var expressionContext = (callAction as IMicroflowAction).CreateExpressionContext();
			foreach (var parameter in parameters)
			{
				var parameterValue = callAction.ParameterMappings.FirstOrDefault(pm => pm.Parameter == parameter)?.Value;
				// Each value is postprocessed with the same context before its entity is read.
				parameterValue?.Postprocess(expressionContext);
				var entityId = parameterValue?.GetEntityId(expressionContext);
				if (entityId != null) return entityId;
			}
			return null;
		}
	}
}
