/*
 * Gathers the microflow calls that one microflow object sets off indirectly. These are entity
 * event handlers fired by commit, rollback, delete, create and change actions, the rule microflow
 * behind a rule-based exclusive split, and calculated-attribute microflows for objects returned to
 * the UI, refreshed, shown on a page or read in expressions. FindTriggered chains the lazy
 * sequences from each finder, so no lookup runs until the result is enumerated. Every call is
 * built through context.Call, and whether it gets stateful parameters depends on
 * context.IsStateful for the variable involved.
 */
using System.Collections.Generic;
using System.Linq;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Util;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.JavaScriptActions.Util;
using Zenranix.Modeler.WebUI.Export.Util;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowPageActions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Util;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;

namespace Zenranix.Modeler.WebUI.Export.MicroflowAnalysis {
	internal static class MicroflowObjectSubmicroflowDiscoverer {
		/// <summary>
		/// One object can feed several finders; a commit action, for example, yields both event
		/// handlers and calculated-attribute microflows. The sequences are concatenated with no
		/// de-duplication, so repeated calls are possible.
		/// </summary>
		public static IEnumerable<StatefulMicroflowCall> FindTriggered(IMicroflowObject obj, StatefulMicroflowContext context) {
			var triggeredCalls = FindTriggeredEvents(obj, context);
			// Only exclusive splits whose condition is a rule call match here; any other object or
			// condition type leaves ruleSplit null.
			var ruleSplit = (obj as ExclusiveSplit)?.SplitCondition as RuleSplitCondition;
			if (ruleSplit != null) {
				triggeredCalls = triggeredCalls.Concat(HandleRuleSplitCondition(ruleSplit, context));
			}
			var endEvent = obj as EndEvent;
			if (endEvent != null) {
				triggeredCalls = triggeredCalls.Concat(FindVirtualAttributeMicroflowsTriggeredOnReturn(endEvent, context));
			}
			triggeredCalls = triggeredCalls.Concat(FindVirtualAttributeMicroflowsTriggeredOnStateReturn(obj, context));
			triggeredCalls = triggeredCalls.Concat(FindComputedVirtualAttributeMicroflows(obj, context));

			return triggeredCalls;
		}

		private static IEnumerable<StatefulMicroflowCall> FindTriggeredEvents(IMicroflowObject obj, StatefulMicroflowContext context) {
			// Commit fires handlers only when WithEvents is set, and rollback and delete always
			// fire theirs. Change fires Commit handlers only when Commit is Yes. Create fires
			// Create handlers and, when Commit is Yes, also Commit handlers for the same variable.
			switch ((obj as ActionActivity)?.Action) {
				case CommitAction commit when commit.WithEvents: return GetEventMicroflows(commit.CommitVariableName, EventType.Commit, context);
				case RollbackAction rollback: return GetEventMicroflows(rollback.RollbackVariableName, EventType.Rollback, context);
				case DeleteAction delete: return GetEventMicroflows(delete.DeleteVariableName, EventType.Delete, context);
				case CreateChangeAction create: return GetEventMicroflows(create.VariableName, EventType.Create, context).Concat(create.Commit != CommitEnum.Yes ? Enumerable.Empty<StatefulMicroflowCall>() : GetEventMicroflows(create.VariableName, EventType.Commit, context));
				case ChangeAction change when change.Commit == CommitEnum.Yes: return GetEventMicroflows(change.ChangeVariableName, EventType.Commit, context);
				default: return Enumerable.Empty<StatefulMicroflowCall>();
			}
		}

		private static IEnumerable<StatefulMicroflowCall> HandleRuleSplitCondition(RuleSplitCondition condition, StatefulMicroflowContext context) {
			var ruleId = condition.RuleCall.RuleId;
			// A rule split with no rule set contributes nothing.
			if (ruleId == null) {
				yield break;
			}
			// Only object or list parameters whose argument expression returns at least one
			// stateful variable are passed as stateful parameter names.
			var statefulParameterNames = condition.RuleCall.ParameterMappings.Where(pm => pm.ParameterId.Resolve(pm).Type.IsObjectOrList).Where(pm => pm.Argument.FindVariablesReturned().Any(context.IsStateful)).Select(pm => pm.ParameterId.Name);
			var rule = ruleId.Resolve(condition);
			var microflow = rule.GetMicroflow();
			yield return context.Call.ForMicroflowWithParams(microflow, statefulParameterNames);
		}

		private static IEnumerable<StatefulMicroflowCall> FindVirtualAttributeMicroflowsTriggeredOnReturn(EndEvent endEvent, StatefulMicroflowContext context) {
			// A return only triggers calculated attributes when the microflow returns an object or
			// list and the call came from the UI.
			if (!endEvent.GetMicroflow().ReturnType.IsObjectOrList || !context.Call.CalledFromUI) {
				return Enumerable.Empty<StatefulMicroflowCall>();
			}
			return endEvent.ReturnValue.FindVariablesReturned().SelectMany(variableName => FindAllVirtualAttributeMicroflows(variableName, context));
		}

		private static IEnumerable<StatefulMicroflowCall> FindVirtualAttributeMicroflowsTriggeredOnStateReturn(IMicroflowObject obj, StatefulMicroflowContext context) {
			// Unlike FindTriggeredEvents, a commit counts here whether or not WithEvents is set. A
			// change counts if it refreshes in the client, has Commit other than No, or acts on a
			// persistable entity.
			switch ((obj as ActionActivity)?.Action) {
				case CommitAction commit: return FindAllVirtualAttributeMicroflows(commit.CommitVariableName, context);
				case RollbackAction rollback when rollback.RefreshInClient: return FindAllVirtualAttributeMicroflows(rollback.RollbackVariableName, context);
				case CreateChangeAction create: return FindAllVirtualAttributeMicroflows(create.VariableName, context);
				case ChangeAction change when change.RefreshInClient || change.Commit != CommitEnum.No || change.GetChangeVariable().DataType.EntityId.Resolve(change).Persistable: return FindAllVirtualAttributeMicroflows(change.ChangeVariableName, context);
				case ShowPageAction showPage when !string.IsNullOrEmpty(showPage.FormObjectVariable): return FindAllVirtualAttributeMicroflows(showPage.FormObjectVariable, context);
				default: return Enumerable.Empty<StatefulMicroflowCall>();
			}
		}

		/// <summary>
		/// For every expression of the object, each variable expression is mapped to the attribute
		/// it reads. Only attributes whose value is a calculated value with a microflow id go on,
		/// and that id is resolved to the microflow to call. Stateful parameters are used only if
		/// the variable read is stateful.
		/// </summary>
		private static IEnumerable<StatefulMicroflowCall> FindComputedVirtualAttributeMicroflows(IMicroflowObject obj, StatefulMicroflowContext context) {
			return MicroflowExpressionExtensions.GetAllExpressions(obj).SelectMany((exprCall) => exprCall.Item2.GetAllExprs<VariableExpr>(), (exprCall, variableExpr) => (exprCall: exprCall, variableExpr: variableExpr)).Select(b => (b.exprCall, b.variableExpr, attributeMicroflowId: (b.variableExpr.FindReferencedAttribute(b.exprCall.Item2.Context)?.Value as CalculatedValue).Apply(c => c.MicroflowId))).Where(b => b.attributeMicroflowId != null).Select(b => (b.exprCall, b.variableExpr, b.attributeMicroflowId, attributeMicroflow: b.attributeMicroflowId.Resolve(obj).Cast<MicroflowBase>())).Select(b => context.IsStateful(b.variableExpr.VariableName) ? context.Call.ForMicroflowWithStatefulParams(b.attributeMicroflow) : context.Call.ForMicroflowWithoutStatefulParams(b.attributeMicroflow));
		}

		/// <summary>
		/// Covers the variable's entity and its specializations, taking their specialization and
		/// generalization attributes but not incoming ones, and keeps the calculated attributes.
		/// There is no de-duplication, so an attribute returned for several of these entities
		/// yields several calls.
		/// </summary>
		private static IEnumerable<StatefulMicroflowCall> FindAllVirtualAttributeMicroflows(string variableName, StatefulMicroflowContext context) {
			var microflow = context.Call.Microflow;
			return microflow.FindVariable(variableName).DataType.EntityId.Resolve(microflow).SpecializationsIncludingSelf().SelectMany(potentialEntity => potentialEntity.GetAttributes(includeSpecializations: true, includeGeneralization: true, includeIncoming: false), (potentialEntity, attribute) => (potentialEntity: potentialEntity, attribute: attribute)).Where(b => b.attribute.IsCalculated).Select(b => (b.potentialEntity, b.attribute, attributeMicroflow: (b.attribute.Value as CalculatedValue).Apply(c => c.Microflow).Cast<MicroflowBase>())).Select(b => context.IsStateful(variableName) ? context.Call.ForMicroflowWithStatefulParams(b.attributeMicroflow) : context.Call.ForMicroflowWithoutStatefulParams(b.attributeMicroflow));
		}

		/// <summary>
		/// Handlers are gathered from the generalizations after the first entry and from the entity
		/// with its specializations. Create handlers are always called without stateful parameters,
		/// even when the variable is stateful.
		/// </summary>
		private static IEnumerable<StatefulMicroflowCall> GetEventMicroflows(string variableName, EventType eventType, StatefulMicroflowContext context) {
			var variable = context.Call.Microflow.FindVariable(variableName);
			var entity = variable.DataType.EntityId.Resolve(context.Call.Microflow);
			return entity.GeneralizationsIncludingSelf().Skip(1).Concat(entity.SpecializationsIncludingSelf()).SelectMany(potentialEntity => potentialEntity.EventHandlers, (potentialEntity, eventHandler) => (potentialEntity: potentialEntity, eventHandler: eventHandler)).Where(b => b.eventHandler.Event == eventType).Select(b => (b.potentialEntity, b.eventHandler, eventMicroflow: b.eventHandler.MicroflowId.Resolve(entity).Cast<MicroflowBase>())).Select(b => context.IsStateful(variableName) && eventType != EventType.Create ? context.Call.ForMicroflowWithStatefulParams(b.eventMicroflow) : context.Call.ForMicroflowWithoutStatefulParams(b.eventMicroflow));
		}
	}
}
