/*
 * Collects the microflows that one microflow object may set off, each returned as a
 * StatefulMicroflowCall built from the current call held in the context. FindTriggered is the
 * entry point and chains the results of the helpers. These cover entity event handlers raised by
 * commit, rollback, delete, create and change actions; the microflow behind a rule-based split;
 * and calculated attributes reached through returned, refreshed or page-passed objects or read in
 * the object's expressions. Whether a callee gets stateful parameters depends on whether the
 * variable involved is stateful in the context. Each helper removes its own duplicates, but
 * repeats across helpers are kept.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.WebUI.MicroflowAnalyzer.Util;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowPageActions;
using static Zenranix.Modeler.WebUI.Export.Util.MicroflowExpressionExtensions;
using IMicroflowObject = Zenranix.Modeler.Microflows.IMicroflowObject;

namespace Zenranix.Modeler.WebUI.MicroflowAnalyzer
{
	internal static class MicroflowObjectSubmicroflowDiscoverer
	{
		/// <summary>
		/// Results come in a fixed order: event handlers first, then the rule split, then
		/// attributes reached through the returned value, then attributes reached through changed
		/// state, and last the attributes read in expressions.
		/// </summary>
		public static IEnumerable<StatefulMicroflowCall> FindTriggered(IMicroflowObject obj, StatefulMicroflowContext context)
		{
			var calls = FindTriggeredEvents(obj, context);

			// Only exclusive splits whose condition is a rule call add a call here.
			if (obj is ExclusiveSplit {SplitCondition: RuleSplitCondition condition})
				calls = calls.Concat(HandleRuleSplitCondition(condition, context));

			if (obj is EndEvent endEvent)
				calls = calls.Concat(FindVirtualAttributeMicroflowsTriggeredOnReturn(endEvent, context));

			// Runs for every object; anything that is not an action activity of a listed kind
			// contributes nothing.
			calls = calls.Concat(FindVirtualAttributeMicroflowsTriggeredOnStateReturn(obj, context));
			calls = calls.Concat(FindComputedVirtualAttributeMicroflows(obj, context));

			return calls;
		}

		private static IEnumerable<StatefulMicroflowCall> FindTriggeredEvents(IMicroflowObject obj, StatefulMicroflowContext context)
		{
			var action = (obj as ActionActivity)?.Action;
			switch (action)
			{
				case CommitAction { WithEvents: true } committed:
					return GetEventMicroflows(committed.CommitVariableName, EventType.Commit, context);
				case RollbackAction rolledBack:
					return GetEventMicroflows(rolledBack.RollbackVariableName, EventType.RollBack, context);
				case DeleteAction deleted:
					return GetEventMicroflows(deleted.DeleteVariableName, EventType.Delete, context);
				case CreateChangeAction changed:
					// A create always sets off Create handlers; Commit handlers are added
					// only when Commit is Yes.
					return GetEventMicroflows(changed.VariableName, EventType.Create, context)
						.Concat(changed.Commit == CommitEnum.Yes
							? GetEventMicroflows(changed.VariableName, EventType.Commit, context)
							: new StatefulMicroflowCall[] { });
				// A change whose Commit is not Yes raises no event handlers.
				case ChangeAction { Commit: CommitEnum.Yes } changed:
					return GetEventMicroflows(changed.ChangeVariableName, EventType.Commit, context);
			}

			return Enumerable.Empty<StatefulMicroflowCall>();
		}

		private static IEnumerable<StatefulMicroflowCall> HandleRuleSplitCondition(RuleSplitCondition condition, StatefulMicroflowContext context)
		{
			var ruleId = condition.RuleCall.RuleId;
			// A rule call with no rule id yields an empty sequence.
			if (ruleId == null)
				yield break;

			// Only pass relevant stateful parameters
			IEnumerable<string> statefulParams = condition.RuleCall.ParameterMappings
				.Where(pm => pm.ParameterId.Resolve(pm).Type.IsObjectOrList)
				.Where(pm => pm.Argument.FindVariablesReturned().Any(context.IsStateful))
				.Select(pm => pm.ParameterId.Name);

			// For example, a rule with an object parameter fed from a stateful variable and a
			// string parameter passes only the object parameter's name.
			var microflow = ruleId.Resolve(condition).GetMicroflow();
			yield return context.Call.ForMicroflowWithParams(microflow, statefulParams);
		}

		private static IEnumerable<StatefulMicroflowCall> FindVirtualAttributeMicroflowsTriggeredOnReturn(EndEvent endEvent, StatefulMicroflowContext context)
		{
			// Returned objects count only when the microflow returns an object or list and the
			// call comes from the UI.
			if (!endEvent.GetMicroflow().ReturnType.IsObjectOrList || !context.Call.CalledFromUI)
				return Enumerable.Empty<StatefulMicroflowCall>();

			return endEvent.ReturnValue.FindVariablesReturned().SelectMany(variableName => FindAllVirtualAttributeMicroflows(variableName, context));
		}

		private static IEnumerable<StatefulMicroflowCall> FindVirtualAttributeMicroflowsTriggeredOnStateReturn(IMicroflowObject obj, StatefulMicroflowContext context)
		{
			var action = (obj as ActionActivity)?.Action;
			switch (action)
			{
				case CommitAction commit:
					return FindAllVirtualAttributeMicroflows(commit.CommitVariableName, context);
				case RollbackAction rollback when rollback.RefreshInClient:
					return FindAllVirtualAttributeMicroflows(rollback.RollbackVariableName, context);
				case CreateChangeAction change:
					return FindAllVirtualAttributeMicroflows(change.VariableName, context);
				// A change counts if it refreshes the client, commits in any way, or changes an
				// object of a persistable entity.
				case ChangeAction change when change.RefreshInClient ||
				                              change.Commit != CommitEnum.No || change.GetChangeVariable().DataType.EntityId.Resolve(change).Persistable:
					return FindAllVirtualAttributeMicroflows(change.ChangeVariableName, context);
				case ShowPageAction showPage:
					// Every variable named in any page parameter argument is taken; Distinct drops
					// repeat calls when one variable appears more than once.
					IEnumerable<string> froms = showPage.PageSettings.ParameterMappings.SelectMany(m => m.Argument.GetReferredVariables());
					return froms.SelectMany(v => FindAllVirtualAttributeMicroflows(v, context)).Distinct();
			}

			return Enumerable.Empty<StatefulMicroflowCall>();
		}

		private static IEnumerable<StatefulMicroflowCall> FindComputedVirtualAttributeMicroflows(IMicroflowObject obj, StatefulMicroflowContext context)
		{
			// For each expression of the object, finds each variable expression that points at an
			// attribute with a calculated value, resolves that attribute's microflow, and decides
			// statefulness by the variable named in the expression.
			return obj
				.GetAllExpressions()
				.SelectMany(exprCall => exprCall.Item2.GetAllExprs<VariableExpr>(), (exprCall, variableExpr) => (exprCall, variableExpr))
				.Select(i => (i, attributeMicroflowId: i.variableExpr.FindReferencedAttribute(i.exprCall.Item2.Context)?.Value is CalculatedValue calculatedValue ? calculatedValue.MicroflowId : null))
				.Where(i => i.attributeMicroflowId != null)
				.Select(i => (i, attributeMicroflow: i.attributeMicroflowId.Resolve(obj).Cast<MicroflowBase>()))
				.Select(i => context.IsStateful(i.Item1.Item1.variableExpr.VariableName) 
					? context.Call.ForMicroflowWithStatefulParams(i.attributeMicroflow) 
					: context.Call.ForMicroflowWithoutStatefulParams(i.attributeMicroflow))
				.Distinct();
		}

		private static IEnumerable<StatefulMicroflowCall> FindAllVirtualAttributeMicroflows(string variableName, StatefulMicroflowContext context)
		{
			// Searches the variable's entity and all of its specializations, so that calculated
			// attributes of subtypes the variable may hold are included too.
			var microflow = context.Call.Microflow;
			return microflow.FindVariable(variableName).DataType.EntityId.Resolve(microflow)
				.SpecializationsIncludingSelf()
				.SelectMany(potentialEntity => potentialEntity.GetAttributes(true, true, false), (potentialEntity, attribute) => (potentialEntity, attribute))
				.Where(i => i.attribute.IsCalculated)
				.Select(i => (i.potentialEntity, attributeMicroflow: (MicroflowBase)((CalculatedValue)i.attribute.Value).Microflow))
				.Select(i => context.IsStateful(variableName)
					? context.Call.ForMicroflowWithStatefulParams(i.attributeMicroflow) 
					: context.Call.ForMicroflowWithoutStatefulParams(i.attributeMicroflow))
				.Distinct();
		}

		private static IEnumerable<StatefulMicroflowCall> GetEventMicroflows(string variableName, EventType eventType, StatefulMicroflowContext context)
		{
			Variable variable = context.Call.Microflow.FindVariable(variableName);
			IEntity entity = variable.DataType.EntityId.Resolve(context.Call.Microflow);

			// The first generalization entry is skipped, because SpecializationsIncludingSelf
			// already supplies the entity itself; for entity B with parent A and child C the
			// search covers A, B and C.
			return entity.GeneralizationsIncludingSelf().Skip(1).Concat(entity.SpecializationsIncludingSelf())
				.SelectMany(potentialEntity => potentialEntity.EventHandlers, (potentialEntity, eventHandler) => (potentialEntity, eventHandler))
				.Where(i => i.eventHandler.Event == eventType)
				.Select(i => (i.potentialEntity, eventMicroflow: i.eventHandler.MicroflowId.Resolve(entity).Cast<MicroflowBase>()))
				.Select(i => context.IsStateful(variableName) && eventType != EventType.Create
					? context.Call.ForMicroflowWithStatefulParams(i.eventMicroflow) 
					: context.Call.ForMicroflowWithoutStatefulParams(i.eventMicroflow))
				.Distinct();
		}
	}
}
