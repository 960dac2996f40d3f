/*
 * Static helpers that create workflow elements with default captions and edit the workflow model.
 * They place activities in flows, add and remove task and split outcomes, and regenerate a
 * decision's outcomes to match its condition type. When a removal leaves exactly one outcome, that
 * outcome's activities are lifted into the parent flow just after the owning activity. New split
 * outcomes pick an unused boolean or enumeration value, and SetValue swaps values with a sibling
 * instead of duplicating them.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using Flow = Zenranix.Modeler.Workflows.Model.Flow;

namespace Zenranix.Modeler.Workflows.View
{
	public static class WorkflowUtils
	{
		internal static Workflow CreateWorkflow(IFolder container, string name)
		{
			return new Workflow(container, name) { Title = name };
		}

		/// <summary>
		/// These factories pass null to the constructor; AddToFlow assigns the activity's Container
		/// once it is placed in a flow.
		/// </summary>
		internal static EndWorkflowActivity CreateEndActivity()
		{
			return new EndWorkflowActivity(null) { Caption = "End" };
		}

		internal static ExclusiveSplitActivity CreateDecision()
		{
			return new ExclusiveSplitActivity(null) { Caption = "Decision" };
		}

		/// <summary>
		/// Unlike decisions, tasks start with one outcome already added, captioned through
		/// UniqueOutcomeCaption.
		/// </summary>
		internal static UserTask CreateUserTask()
		{
			var task = new UserTask(null) { Caption = "User Task" };
			task.AddOutcome();
			return task;
		}

		internal static CallMicroflowTask CreateCallMicroflowTask()
		{
			var task = new CallMicroflowTask(null) { Caption = "Call Microflow" };
			task.AddOutcome();
			return task;
		}

		internal static CallWorkflowActivity CreateCallWorkflowActivity()
		{
			return new CallWorkflowActivity(null) { Caption = "Call Workflow" };
		}

		/// <summary>
		/// Inserts at index, or appends when index is null. An activity from another flow is first
		/// removed from its old container. An activity already in this flow is moved, with the
		/// index clamped to Count - 1 because removing it shortens the list by one. Example: a flow
		/// of 3 holding the activity at 0, with index null, gives i = 3, clamped to 2; after
		/// removal it is inserted at 2, the end.
		/// </summary>
		internal static void AddToFlow(this WorkflowActivity activity, Flow flow, int? index)
		{
			var i = index ?? flow.Activities.Count;
			var prev = flow.Activities.IndexOf(activity);
			if (prev == -1)
				activity.Container?.RemoveActivity(activity);
			else
			{
				i = System.Math.Min(i, flow.Activities.Count - 1);
				flow.Activities.RemoveAt(prev);
			}
			flow.Activities.Insert(i, activity);
			activity.Container = flow;
		}

		internal static void RemoveActivity(this Flow flow, WorkflowActivity activity)
		{
			flow.Activities.Remove(activity);
		}

		internal static WorkflowTaskOutcome AddOutcome(this WorkflowTask task)
		{
			var outcome = task.CreateNewOutcome();
			task.Outcomes.Add(outcome);
			return outcome;
		}

		internal static WorkflowTaskOutcome CreateNewOutcome(this WorkflowTask task)
		{
			return new WorkflowTaskOutcome(task, true) { Caption = UniqueOutcomeCaption(task) };
		}

		/// <summary>
		/// Only reaching exactly one remaining outcome triggers the move: that outcome's activities
		/// go into the task's container right after the task. Container must be set then, since it
		/// is dereferenced.
		/// </summary>
		internal static void RemoveOutcome(this WorkflowTask task, WorkflowTaskOutcome outcome)
		{
			task.Outcomes.Remove(outcome);

			if (task.Outcomes.Count != 1) return;

			MoveActivities(task.Outcomes[0].Flow, task.Container, task.Container.Activities.IndexOf(task));
		}

		private static string UniqueOutcomeCaption(WorkflowTask task)
		{
			// The current captions are passed so NameProviderUtil can choose an "Outcome" name not
			// already in use.
			var usedNames = task.Outcomes.Select(o => o.Caption).ToList();
			return NameProviderUtil.UniqueName("Outcome", usedNames);
		}

		/// <summary>
		/// Postprocess runs before ConditionType is read. Boolean types end with exactly two
		/// outcomes and enumeration types with one per value; any other type leaves the outcomes
		/// untouched.
		/// </summary>
		internal static void GenerateOutcomes(this ExclusiveSplitActivity activity)
		{
			activity.Postprocess();
			var dataType = activity.ConditionType;
			if (dataType.IsBoolean)
				GenerateBooleanOutcomes(activity);
			else if (dataType.IsEnumeration)
				GenerateEnumerationOutcomes(activity, dataType.EnumerationId.Resolve(activity));
		}

		internal static void RemoveOutcome(this ExclusiveSplitActivity activity, ExclusiveSplitOutcome outcome)
		{
			activity.Outcomes.Remove(outcome);

			if (activity.Outcomes.Count != 1) return;

			MoveActivities(activity.Outcomes[0].Flow, activity.Container, activity.Container.Activities.IndexOf(activity));
		}

		/// <summary>
		/// Walks the source in reverse and inserts each activity at index + 1, which keeps the
		/// original order right after the item at index. Example: source [A, B] and index 4 puts B
		/// at 5, then A at 5, giving A, B at positions 5 and 6.
		/// </summary>
		private static void MoveActivities(Flow fromFlow, Flow toFlow, int index)
		{
			foreach (var activity in fromFlow.Activities.Reverse())
			{
				activity.Container = toFlow;
				toFlow.Activities.Insert(index + 1, activity);
			}
			fromFlow.Activities.Clear();
		}

		internal static ExclusiveSplitOutcome AddOutcome(this ExclusiveSplitActivity activity)
		{
			var outcome = activity.CreateNewOutcome();
			activity.Outcomes.Add(outcome);
			return outcome;
		}

		/// <summary>
		/// Trims from the end down to two outcomes, replaces each non-boolean outcome in place with
		/// a new boolean one that keeps its flow, then pads up to two.
		/// </summary>
		private static void GenerateBooleanOutcomes(ExclusiveSplitActivity activity)
		{
			// reduce to max 2 outcomes
			while (activity.Outcomes.Count > 2)
				activity.Outcomes.Remove(activity.Outcomes.Last());
			
			// do not remove boolean split outcomes
			for (int i = 0; i < activity.Outcomes.Count; i++)
			{
				var outcome = activity.Outcomes[i];
				if (!(outcome is BooleanSplitOutcome))
				{
					// The value depends on the boolean outcomes already present: two enumeration
					// outcomes become true, then false.
					var newOutcome = activity.CreateNewOutcome();
					newOutcome.Flow = outcome.Flow;
					activity.Outcomes[i] = newOutcome;
				}
			}

			// add missing outcomes
			while (activity.Outcomes.Count < 2)
				activity.Outcomes.Add(activity.CreateNewOutcome());
		}

		/// <summary>
		/// Trims to one outcome per enumeration value, so an enumeration without values removes
		/// every outcome. It then fixes or replaces each remaining outcome in place, keeping its
		/// flow, and pads up to the value count.
		/// </summary>
		private static void GenerateEnumerationOutcomes(ExclusiveSplitActivity activity, IEnumeration enumeration)
		{
			var outcomeCount = enumeration.Values.Count();
			
			// reduce to max outcomes
			while (activity.Outcomes.Count > outcomeCount)
				activity.Outcomes.Remove(activity.Outcomes.Last());

			// do not remove enum value outcomes
			for (int i = 0; i < activity.Outcomes.Count; i++)
			{
				var outcome = activity.Outcomes[i];
				switch (outcome)
				{
					case EnumerationValueSplitOutcome value:
							// A ValueId whose parent is not this enumeration is reassigned to the
							// first value no outcome uses yet.
							if (value.ValueId.ParentId != enumeration.Identifier)
								value.ValueId = GetEnumerationValueToAdd(activity).Identifier;
						break;
					default:
						var newOutcome = activity.CreateNewOutcome();
						newOutcome.Flow = outcome.Flow;
						activity.Outcomes[i] = newOutcome;
						break;
				}
			}

			// add missing outcomes
			while (activity.Outcomes.Count < outcomeCount)
				activity.Outcomes.Add(activity.CreateNewOutcome());
		}

		/// <summary>
		/// Returns null when the condition type is neither boolean nor enumeration. An enumeration
		/// outcome keeps an unset ValueId when the enumeration has no values.
		/// </summary>
		internal static ExclusiveSplitOutcome CreateNewOutcome(this ExclusiveSplitActivity activity)
		{
			if (activity.ConditionType.IsBoolean)
				return new BooleanSplitOutcome(activity) { Value = GetBooleanValueToAdd(activity) };
			else if (activity.ConditionType.IsEnumeration)
			{
				var outcome = new EnumerationValueSplitOutcome(activity);
				var enumValue = GetEnumerationValueToAdd(activity);
				if (enumValue != null)
					outcome.ValueId = enumValue.Identifier;
				return outcome;
			}
			else
				return null;
		}

		private static bool GetBooleanValueToAdd(ExclusiveSplitActivity activity)
		{
			var outcomes = activity.Outcomes.OfType<BooleanSplitOutcome>().ToList();
			// Gives the opposite of a single existing boolean outcome and true otherwise. For
			// example, one outcome holding true gives false, while zero or two outcomes give true.
			return outcomes.Count != 1 || !outcomes[0].Value;
		}

		private static IEnumerationValue GetEnumerationValueToAdd(ExclusiveSplitActivity activity)
		{
			var enumeration = activity.ConditionType.EnumerationId.Resolve(activity);
			var usedValues = activity.Outcomes.OfType<EnumerationValueSplitOutcome>().Select(o => o.ValueId);
			// Gives the first value no enumeration outcome uses, falls back to the first value
			// when all are taken, and gives null for an empty enumeration.
			return enumeration.Values.Where(v => !usedValues.Contains(v.Identifier)).FirstOrDefault() ?? enumeration.Values.FirstOrDefault();
		}

		/// <summary>
		/// Ignores values of the wrong type and values equal to the current one. Otherwise a
		/// sibling already holding the requested value takes this outcome's old value. Example:
		/// with outcomes true and false, setting the true one to false turns the other into true.
		/// </summary>
		internal static void SetValue(this ExclusiveSplitOutcome outcome, object value)
		{
			switch (outcome)
			{
				case BooleanSplitOutcome booleanOutcome:
					{
						if (!(value is bool b)) return;
						if (booleanOutcome.Value == b) return;

						var inverse = booleanOutcome.Split.Outcomes.OfType<BooleanSplitOutcome>().FirstOrDefault(o => o.Value == b);
						if (inverse != null)
							inverse.Value = booleanOutcome.Value;

						booleanOutcome.Value = b;
						break;
					}
				case EnumerationValueSplitOutcome enumValueOutcome:
					{
						if (!(value is IEnumerationValue enumValue)) return;
						if (enumValueOutcome.ValueId == enumValue.Identifier) return;

						var inverse = enumValueOutcome.Split.Outcomes.OfType<EnumerationValueSplitOutcome>().FirstOrDefault(o => o.ValueId == enumValue.Identifier);
						if (inverse != null)
							inverse.ValueId = enumValueOutcome.ValueId;

						enumValueOutcome.ValueId = enumValue.Identifier;
						break;
					}
			}
		}
	}
}
