/*
 * A model base class for the argument mappings held by a microflow action, plus an updater that
 * rebuilds a call's mappings to match a code action's current parameters. Update computes the new
 * list first, then clears and re-adds the mappings, and finally postprocesses the call's element
 * tree. An existing argument value survives only when a parameter with the same name still exists
 * and expects a value of the same runtime class.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.CodeActions
{

	/// <summary>
	/// Maps the values of the arguments to the code action parameters
	/// </summary>
	[ModelClass("Microflows", "CodeActionParameterMapping", SdkName = "Microflows$CodeActionParameterMapping")]
	public abstract class CodeActionParameterMapping 
		: DocumentObject<MicroflowAction>
	{
		protected CodeActionParameterMapping(MicroflowAction container)
			: base(container)
		{
		}
	}


	public abstract class CodeActionParameterMappingUpdater<TAction, TParameter, TMapping>
		: ICodeActionParameterMappingUpdater<TAction, TParameter, TMapping>
		where TAction : class, ICodeAction
		where TParameter : class, ICodeActionParameter
		where TMapping : class, ICodeActionParameterMapping<TParameter>
	{
		private readonly IPostprocessor postprocessor;

		protected CodeActionParameterMappingUpdater(IPostprocessor postprocessor)
		{
			this.postprocessor = postprocessor;
		}

		public void Update(ICodeActionCallAction<TAction, TParameter, TMapping> codeActionCallAction,
			ICodeAction codeAction)
		{
			// The new list is built before clearing, because GetUpdatedParameterMappings reads the
			// existing mappings to carry their values over. Clearing first would lose them.
			var providedParameterMappings = GetUpdatedParameterMappings(codeActionCallAction, codeAction);

			codeActionCallAction.ClearParameterMappings();

			foreach (var parameterMapping in providedParameterMappings)
			{
				codeActionCallAction.AddParameterMapping(parameterMapping);
			}

			// Postprocessing runs once, after all new mappings are attached.
			postprocessor.PostprocessElementTree(codeActionCallAction);
		}

		private static IEnumerable<TMapping> GetUpdatedParameterMappings(ICodeActionCallAction<TAction, TParameter, TMapping> codeActionCallAction,
			ICodeAction codeAction)
		{
			var updatedParameterMappings = new List<TMapping>();

			// A null code action yields an empty list, so Update leaves the call with no mappings.
			if (codeAction == null)
			{
				return updatedParameterMappings;
			}

			foreach (var parameter in codeAction.Parameters)
			{
				// Each parameter starts from its type's default value. Mappings for parameters the
				// action no longer has are dropped, and the result follows the action's parameter
				// order.
				var type = parameter.Type.CreateValue();

				var providedParameterMapping = codeActionCallAction.ParameterMappings.FirstOrDefault(p => p.ParameterId.Name == parameter.Name);
				// The old value is kept only if its runtime class matches the default's. For
				// example, a parameter retyped so that it expects a different value class gets a
				// fresh default instead.
				if (providedParameterMapping != null && providedParameterMapping.Value.GetType() == type.GetType())
				{
					type = providedParameterMapping.Value;
				}

				updatedParameterMappings.Add(
					codeActionCallAction.CreateParameterMapping(parameter.Name, type));
			}

			return updatedParameterMappings;
		}
	}
}
