/*
 * Helpers for building and editing workflow models. Factory methods create activities with
 * localized captions, and extension methods place those activities into flows, keep outcome lists
 * in step with a condition's type, rebuild call parameter mappings and make activity names unique.
 * Most factories pass a null container, so a new activity is attached only when AddToFlow inserts
 * it, sets its Container and, by default, runs PostInsert to fix names and call IPostInsert hooks.
 * Outcome generation follows ConditionType: a boolean condition gets two outcomes, an enumeration
 * gets one outcome per value plus an empty one, and a void condition gets a single outcome. The
 * last group of methods answers structural questions: whether a flow is ended, which activities a
 * jump may target, and where a jump or end activity may be added. They do this by walking outcomes
 * and container chains, treating parallel split outcomes and non-interrupting timer events as
 * non-linear paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows
{
	public static class WorkflowUtils
	{
		/// <summary>
		/// Default delay for new timer activities and timer boundary events: an expression for one
		/// day after the current date and time. Each factory parses it again with
		/// MicroflowExpression.FromString, so every timer gets its own expression object.
		/// </summary>
		public const string DEFAULT_EXPRESSION = "addDays([%CurrentDateTime%], 1)";

		/// <summary>
		/// De-camel-cases the document name once and uses that caption for both Title and
		/// WorkflowName.Text, so the two start out identical while the name itself stays unchanged.
		/// </summary>
		internal static Zenranix.Modeler.Workflows.Model.Workflow CreateWorkflow(Zenranix.Modeler.Projects.IFolder container, string name)
		{
			string caption = Zenranix.Modeler.Utility.StringUtil.DeCamelCase(name);
			Zenranix.Modeler.Workflows.Model.Workflow workflow = new Zenranix.Modeler.Workflows.Model.Workflow(container, name) { Title = caption };
			workflow.WorkflowName.Text = caption;
			return workflow;
		}

		/// <summary>
		/// Created with no container, so the activity stays detached until AddToFlow inserts it
		/// into a flow.
		/// </summary>
		internal static Zenranix.Modeler.Workflows.Model.EndWorkflowActivity CreateEndActivity()
		{
			return new Zenranix.Modeler.Workflows.Model.EndWorkflowActivity(null)
			{
				Caption = Zenranix.Modeler.Internationalization.Localizations.I18n("End")
			};
		}

		/// <summary>
		/// Detached end marker for a boundary event path. CreateTimerBoundaryEvent uses it to close
		/// non-interrupting timer paths.
		/// </summary>
		internal static Zenranix.Modeler.Workflows.Model.EndOfBoundaryEventPathActivity CreateEndOfBoundaryEventPath()
		{
			return new Zenranix.Modeler.Workflows.Model.EndOfBoundaryEventPathActivity(null)
			{
				Caption = Zenranix.Modeler.Internationalization.Localizations.I18n("End of boundary path")
			};
		}

		/// <summary>
		/// Unlike the other end factories, this one receives the flow up front. AddOutcome passes
		/// the new outcome's flow and then still calls AddToFlow to put the activity into that
		/// flow's list.
		/// </summary>
		internal static Zenranix.Modeler.Workflows.Model.EndOfParallelSplitPathActivity CreateEndOfParallelSplitPath(Zenranix.Modeler.Workflows.Model.Flow flow)
		{
			return new Zenranix.Modeler.Workflows.Model.EndOfParallelSplitPathActivity(flow)
			{
				Caption = Zenranix.Modeler.Internationalization.Localizations.I18n("End of parallel split path")
			};
		}

		/// <summary>
		/// Creates a detached exclusive split with a localized caption; no outcomes are created
		/// here.
		/// </summary>
		internal static Zenranix.Modeler.Workflows.Model.ExclusiveSplitActivity CreateDecision()
		{
			return new Zenranix.Modeler.Workflows.Model.ExclusiveSplitActivity(null)
			{
				Caption = Zenranix.Modeler.Internationalization.Localizations.I18n("Decision")
			};
		}

		internal static Zenranix.Modeler.Workflows.Model.ParallelSplitActivity CreateParallelSplit()
		{
			Zenranix.Modeler.Workflows.Model.ParallelSplitActivity parallelSplit = new Zenranix.Modeler.Workflows.Model.ParallelSplitActivity(null)
			{
				Caption = Zenranix.Modeler.Internationalization.Localizations.I18n("Parallel Split")
			};
			// Two outcomes are added so the split starts with two paths. Each AddOutcome call also
			// appends an end-of-parallel-split-path activity to its outcome's flow.
			parallelSplit.AddOutcome();
			parallelSplit.AddOutcome();
			return parallelSplit;
		}

		internal static Zenranix.Modeler.Workflows.Model.SingleUserTaskActivity CreateSingleUserTask()
		{
			Zenranix.Modeler.Internationalization.LocalizableString caption = Zenranix.Modeler.Internationalization.Localizations.I18n("User Task");
			var singleUserTask = new Zenranix.Modeler.Workflows.Model.SingleUserTaskActivity(null)
			{
				Caption = caption
			};
			// The task name text starts out equal to the caption.
			singleUserTask.TaskName.Text = caption;
			// The new task has no outcomes yet, so UniqueOutcomeValue returns the base value
			// "Outcome" for this first one.
			singleUserTask.Outcomes.Add(singleUserTask.CreateNewOutcome());
			return singleUserTask;
		}

		internal static Zenranix.Modeler.Workflows.Model.MultiUserTaskActivity CreateMultiUserTask()
		{
			Zenranix.Modeler.Internationalization.LocalizableString caption = Zenranix.Modeler.Internationalization.Localizations.I18n("Multi-user Task");
			var multiUserTask = new Zenranix.Modeler.Workflows.Model.MultiUserTaskActivity(null)
			{
				Caption = caption
			};
			// Same setup as the single-user task: the task name mirrors the caption, and one
			// outcome with value "Outcome" is added.
			multiUserTask.TaskName.Text = caption;
			multiUserTask.Outcomes.Add(multiUserTask.CreateNewOutcome());
			return multiUserTask;
		}

		internal static Zenranix.Modeler.Workflows.Model.CallMicroflowTask CreateCallMicroflowTask()
		{
			return new Zenranix.Modeler.Workflows.Model.CallMicroflowTask(null)
			{
				Caption = Zenranix.Modeler.Internationalization.Localizations.I18n("Call Microflow")
			};
		}

		internal static Zenranix.Modeler.Workflows.Model.CallWorkflowActivity CreateCallWorkflowActivity()
		{
			return new Zenranix.Modeler.Workflows.Model.CallWorkflowActivity(null)
			{
				Caption = Zenranix.Modeler.Internationalization.Localizations.I18n("Call Workflow")
			};
		}

		internal static Zenranix.Modeler.Workflows.Model.JumpToActivity CreateJumpTo()
		{
			return new Zenranix.Modeler.Workflows.Model.JumpToActivity(null)
			{
				Caption = Zenranix.Modeler.Internationalization.Localizations.I18n("Jump")
			};
		}

		internal static Zenranix.Modeler.Workflows.Model.Annotation CreateAnnotation()
		{
			// Annotations get no caption, only a detached instance.
			return new Zenranix.Modeler.Workflows.Model.Annotation(null);
		}

		internal static Zenranix.Modeler.Workflows.Model.WaitForNotificationActivity CreateWaitForNotificationActivity()
		{
			return new Zenranix.Modeler.Workflows.Model.WaitForNotificationActivity(null)
			{
				Caption = Zenranix.Modeler.Internationalization.Localizations.I18n("Wait for Notification")
			};
		}

		internal static Zenranix.Modeler.Workflows.Model.WaitForTimerActivity CreateWaitForTimerActivity()
		{
			// Delay is set from DEFAULT_EXPRESSION, so a new timer waits one day unless the user
			// changes it.
			return new Zenranix.Modeler.Workflows.Model.WaitForTimerActivity(null)
			{
				Caption = Zenranix.Modeler.Internationalization.Localizations.I18n("Timer"),
				Delay = MicroflowExpression.FromString(DEFAULT_EXPRESSION)
			};
		}

		/// <summary>
		/// Builds an interrupting or non-interrupting timer boundary event owned by container. The
		/// caption defaults to the localized "Timer" when null, and the first execution time comes
		/// from DEFAULT_EXPRESSION. The event's path is closed at once with an end activity
		/// appended with fix true, so PostInsert runs on it.
		/// </summary>
		internal static Zenranix.Modeler.Workflows.Model.BoundaryEvent CreateTimerBoundaryEvent(Zenranix.Modeler.Workflows.Model.IBoundaryEventContainer container, [Zenranix.Common.CanBeNull] string caption = null, bool isInterrupting = false)
		{
			string realCaption = caption ?? Zenranix.Modeler.Internationalization.Localizations.I18n("Timer");
			MicroflowExpression defaultDelay = MicroflowExpression.FromString(DEFAULT_EXPRESSION);
			Zenranix.Modeler.Workflows.Model.BoundaryEvent timerEvent = (isInterrupting ? new Zenranix.Modeler.Workflows.Model.InterruptingTimerBoundaryEvent(container) { Caption = realCaption, FirstExecutionTime = defaultDelay } : new Zenranix.Modeler.Workflows.Model.NonInterruptingTimerBoundaryEvent(container) { Caption = realCaption, FirstExecutionTime = defaultDelay });
			// An interrupting event's path ends the whole workflow with a regular end activity; a
			// non-interrupting path only ends its own branch.
			Zenranix.Modeler.Workflows.Model.WorkflowActivity endActivity = (WorkflowBoundaryEventHelpers.IsInterruptingBoundaryEvent(timerEvent) ? CreateEndActivity() : CreateEndOfBoundaryEventPath());
			endActivity.AddToFlow(timerEvent.Flow, null, true);
			return timerEvent;
		}

		/// <summary>
		/// Attaches an annotation to element. With no annotation given, a new one is created
		/// already owned by element. A passed-in annotation is re-parented by setting its Container
		/// before it is stored on the element.
		/// </summary>
		internal static void AddAnnotation(this Zenranix.Modeler.Workflows.Model.IAnnotatableWorkflowElement element, [Zenranix.Common.CanBeNull] Zenranix.Modeler.Workflows.Model.Annotation annotation = null)
		{
			if (annotation == null)
			{
				annotation = new Zenranix.Modeler.Workflows.Model.Annotation(element);
			}
			else
			{
				annotation.Container = element;
			}
			element.Annotation = annotation;
		}

		/// <summary>
		/// Puts activity into flow at index, or at the end when index is null, and makes flow its
		/// Container. An activity already in this flow is moved within it, and one from another
		/// flow is first removed there. With fix true, PostInsert then makes names unique and calls
		/// IPostInsert hooks on everything inside the activity.
		/// </summary>
		internal static void AddToFlow(this Zenranix.Modeler.Workflows.Model.WorkflowActivity activity, Zenranix.Modeler.Workflows.Model.Flow flow, int? index = null, bool fix = true)
		{
			int _index = index ?? flow.Activities.Count;
			int oldIndex = flow.Activities.IndexOf(activity);
			// The activity is not in this flow yet, so it is taken out of its current flow first.
			// That keeps it listed in only one flow.
			if (oldIndex == -1)
			{
				Zenranix.Modeler.Workflows.Model.Flow container = activity.Container;
				if (container != null)
				{
					container.RemoveActivity(activity);
				}
			}
			else
			{
				// Moving within the same flow: after RemoveAt the list is one shorter, so the
				// target is clamped to the last valid slot. Example: flow [A,B,C], move A with
				// null index: _index 3 becomes 2, removal leaves [B,C], and the insert at 2 gives
				// [B,C,A].
				_index = Math.Min(_index, flow.Activities.Count - 1);
				flow.Activities.RemoveAt(oldIndex);
			}
			flow.Activities.Insert(_index, activity);
			activity.Container = flow;
			// Passing fix false skips renaming and post-insert hooks, for callers that handle
			// these themselves.
			if (fix)
			{
				activity.PostInsert();
			}
		}

		/// <summary>
		/// Only removes the activity from the list and leaves its Container as it is. AddToFlow
		/// overwrites Container right after calling this.
		/// </summary>
		internal static void RemoveActivity(this Zenranix.Modeler.Workflows.Model.Flow flow, Zenranix.Modeler.Workflows.Model.WorkflowActivity activity)
		{
			flow.Activities.Remove(activity);
		}

		/// <summary>
		/// Creates an outcome whose value is unique among the task's current outcomes. It is not
		/// added to task.Outcomes; the caller does that.
		/// </summary>
		internal static Zenranix.Modeler.Workflows.Model.UserTaskOutcome CreateNewOutcome(this Zenranix.Modeler.Workflows.Model.UserTaskActivity task)
		{
			return new Zenranix.Modeler.Workflows.Model.UserTaskOutcome(task)
			{
				Value = UniqueOutcomeValue(task)
			};
		}

		/// <summary>
		/// Inserts a new parallel path at index, or at the end when index is null, and closes it at
		/// once with an end-of-parallel-split-path activity. Every path made here therefore starts
		/// with that end marker.
		/// </summary>
		internal static Zenranix.Modeler.Workflows.Model.ParallelSplitOutcome AddOutcome(this Zenranix.Modeler.Workflows.Model.ParallelSplitActivity split, int? index = null)
		{
			Zenranix.Modeler.Workflows.Model.ParallelSplitOutcome newOutcome = split.CreateNewOutcome();
			split.Outcomes.Insert(index ?? split.Outcomes.Count, newOutcome);
			Zenranix.Modeler.Workflows.Model.EndOfParallelSplitPathActivity endOfPath = Zenranix.Modeler.Workflows.WorkflowUtils.CreateEndOfParallelSplitPath(newOutcome.Flow);
			Zenranix.Modeler.Workflows.Model.Flow flow = newOutcome.Flow;
			// index is cleared so the outcome position is not reused as the activity position; the
			// end marker is appended to the new outcome's own flow.
			index = null;
			endOfPath.AddToFlow(flow, index);
			return newOutcome;
		}

		internal static Zenranix.Modeler.Workflows.Model.ParallelSplitOutcome CreateNewOutcome(this Zenranix.Modeler.Workflows.Model.ParallelSplitActivity split)
		{
			return new Zenranix.Modeler.Workflows.Model.ParallelSplitOutcome(split);
		}

		/// <summary>
		/// Removes outcome from a user task. If exactly one outcome is left, the task no longer
		/// branches: the activities of that remaining outcome's flow are moved into the task's own
		/// flow, right after the task, and the outcome's flow is emptied.
		/// </summary>
		internal static void RemoveOutcome(this Zenranix.Modeler.Workflows.Model.UserTaskActivity task, Zenranix.Modeler.Workflows.Model.UserTaskOutcome outcome)
		{
			task.Outcomes.Remove(outcome);
			if (task.Outcomes.Count == 1)
			{
				MoveActivities(task.Outcomes[0].Flow, task.Container, task.Container.Activities.IndexOf(task));
			}
			// For a multi-user task, any completion criterion that referred to the removed outcome
			// has that reference cleared. For a single-user task the cast gives null and no case
			// matches.
			switch ((task as Zenranix.Modeler.Workflows.Model.MultiUserTaskActivity)?.CompletionCriteria)
			{
				case Zenranix.Modeler.Workflows.Model.ConsensusCompletionCriteria consensus:
					if (consensus.FallbackOutcome == outcome)
					{
						consensus.FallbackOutcome = null;
					}
					break;
				case Zenranix.Modeler.Workflows.Model.VetoCompletionCriteria veto:
					if (veto.VetoOutcome == outcome)
					{
						veto.VetoOutcome = null;
					}
					break;
				case Zenranix.Modeler.Workflows.Model.MajorityCompletionCriteria majority:
					if (majority.FallbackOutcome == outcome)
					{
						majority.FallbackOutcome = null;
					}
					break;
				case Zenranix.Modeler.Workflows.Model.ThresholdCompletionCriteria threshold:
					if (threshold.FallbackOutcome == outcome)
					{
						threshold.FallbackOutcome = null;
					}
					break;
			}
		}

		/// <summary>
		/// Returns "Outcome" if that value is free, otherwise the first free "Outcome N" counting
		/// from 1. Example: with existing values "Outcome" and "Outcome 1", the loop tries "Outcome
		/// 1" and then returns "Outcome 2".
		/// </summary>
		private static string UniqueOutcomeValue(Zenranix.Modeler.Workflows.Model.UserTaskActivity task)
		{
			var existingValues = task.Outcomes.Select((Zenranix.Modeler.Workflows.Model.UserTaskOutcome o) => o.Value).ToList();
			var value = "Outcome";
			for (var number = 1; existingValues.Contains(value); number++)
			{
				value = "Outcome " + number;
			}
			return value;
		}

		/// <summary>
		/// Rebuilds the outcomes of activity to match its condition type. Postprocess runs before
		/// ConditionType and GetTypeProblem are read. When there is a type problem, all outcomes
		/// are removed.
		/// </summary>
		internal static void GenerateOutcomes(this Zenranix.Modeler.Workflows.Model.ConditionOutcomeActivity activity)
		{
			activity.Postprocess();
			Zenranix.Modeler.Common.DataType conditionType = activity.ConditionType;
			if (activity.GetTypeProblem().HasValue)
			{
				activity.Outcomes.Clear();
				return;
			}
			if (conditionType.IsBoolean)
			{
				GenerateBooleanOutcomes(activity);
				return;
			}
			// A condition type that is not boolean, enumeration or void leaves the outcomes
			// untouched.
			if (!conditionType.IsEnumeration)
			{
				if (!conditionType.IsVoid)
				{
					return;
				}
				GenerateVoidOutcomes(activity);
				return;
			}
			// The enumeration may resolve to null; GenerateEnumerationOutcomes turns that case
			// into a single void outcome.
			GenerateEnumerationOutcomes(activity, conditionType.EnumerationId.Resolve(activity));
		}

		/// <summary>
		/// Only removes the outcome from the list. Unlike the user task version, no activities are
		/// moved out of the removed path.
		/// </summary>
		internal static void RemoveOutcome(this Zenranix.Modeler.Workflows.Model.ParallelSplitActivity activity, Zenranix.Modeler.Workflows.Model.ParallelSplitOutcome outcome)
		{
			activity.Outcomes.Remove(outcome);
		}

		/// <summary>
		/// Moves every activity of fromFlow into toFlow directly after position index, keeping
		/// their order. Inserting in reverse order at the same slot gives this. Example: toFlow
		/// [P,T,Q] with T at 1, fromFlow [X,Y]: Y goes to slot 2, giving [P,T,Y,Q], then X goes to
		/// slot 2, giving [P,T,X,Y,Q].
		/// </summary>
		private static void MoveActivities(Zenranix.Modeler.Workflows.Model.Flow fromFlow, Zenranix.Modeler.Workflows.Model.Flow toFlow, int index)
		{
			foreach (Zenranix.Modeler.Workflows.Model.WorkflowActivity activity in fromFlow.Activities.Reverse<Zenranix.Modeler.Workflows.Model.WorkflowActivity>())
			{
				activity.Container = toFlow;
				toFlow.Activities.Insert(index + 1, activity);
			}
			fromFlow.Activities.Clear();
		}

		/// <summary>
		/// Makes the outcome list exactly two boolean outcomes. Extra outcomes are dropped from the
		/// end, and non-boolean outcomes are replaced in place by boolean ones that keep their
		/// flow, so existing branch content survives.
		/// </summary>
		private static void GenerateBooleanOutcomes(Zenranix.Modeler.Workflows.Model.ConditionOutcomeActivity activity)
		{
			while (activity.Outcomes.Count > 2)
			{
				activity.Outcomes.Remove(activity.Outcomes.Last<Zenranix.Modeler.Workflows.Model.ConditionOutcome>());
			}
			for (int i = 0; i < activity.Outcomes.Count; i++)
			{
				Zenranix.Modeler.Workflows.Model.ConditionOutcome outcome = activity.Outcomes[i];
				if (!(outcome is Zenranix.Modeler.Workflows.Model.BooleanConditionOutcome))
				{
					// Each replacement's value comes from GetBooleanValueToAdd over the boolean
					// outcomes already present. Example: [void] becomes [true]; the fill loop
					// below then adds false.
					Zenranix.Modeler.Workflows.Model.ConditionOutcome newOutcome = activity.CreateNewOutcome();
					newOutcome.Flow = outcome.Flow;
					activity.Outcomes[i] = newOutcome;
				}
			}
			// Fills up to two outcomes when there were fewer. Example: from an empty list, the
			// first added outcome is true and the second false.
			while (activity.Outcomes.Count < 2)
			{
				activity.Outcomes.Add(activity.CreateNewOutcome());
			}
		}

		/// <summary>
		/// Syncs outcomes with the enumeration's values. It keeps outcomes with known values and
		/// gives unknown or duplicate outcomes that have activities a free value. Empty paths with
		/// no free value are dropped, and missing values are added. One outcome without a value
		/// (the empty case) is kept or added.
		/// </summary>
		private static void GenerateEnumerationOutcomes(Zenranix.Modeler.Workflows.Model.ConditionOutcomeActivity activity, Zenranix.Modeler.Enumerations.IEnumeration enumeration)
		{
			// With no enumeration or no values, one void outcome replaces all existing outcomes.
			if (enumeration == null || !enumeration.Values.Any<Zenranix.Modeler.Enumerations.IEnumerationValue>())
			{
				activity.Outcomes.Clear();
				activity.Outcomes.Add(new Zenranix.Modeler.Workflows.Model.VoidConditionOutcome(activity));
				return;
			}
			// Keyed by identifier to test whether an outcome's value still exists; duplicate
			// identifiers would make ToDictionary throw.
			var valuesById = enumeration.Values.ToDictionary((Zenranix.Modeler.Enumerations.IEnumerationValue e) => e.Identifier);
			Zenranix.Modeler.Workflows.Model.EnumerationValueConditionOutcome emptyOutcome = null;
			bool hasKnownValue = false;
			// Iterates over a snapshot because outcomes are removed and added inside the loop.
			foreach (Zenranix.Modeler.Workflows.Model.ConditionOutcome outcome in activity.Outcomes.ToList<Zenranix.Modeler.Workflows.Model.ConditionOutcome>())
			{
				// Recomputed for each outcome, since earlier iterations may have assigned or added
				// values.
				Zenranix.Modeler.Enumerations.IEnumerationValue valueToAdd = GetEnumerationValueToAdd(activity);
				if (outcome is Zenranix.Modeler.Workflows.Model.EnumerationValueConditionOutcome enumOutcome)
				{
					Zenranix.Modeler.Enumerations.EnumerationValueIdentifier valueId = enumOutcome.ValueId;
					// The first outcome without a value is kept as the empty outcome. A later
					// outcome without a value falls through to the branches below.
					if (valueId == null && emptyOutcome == null)
					{
						emptyOutcome = enumOutcome;
					}
					else if (valueId != null && valuesById.ContainsKey(valueId))
					{
						hasKnownValue = true;
					}
					else if (enumOutcome.Flow.Activities.Any<Zenranix.Modeler.Workflows.Model.WorkflowActivity>() && valueToAdd != null)
					{
						enumOutcome.SetValue(valueToAdd);
					}
					else
					{
						activity.Outcomes.Remove(enumOutcome);
					}
				}
				else
				{
					// A non-enumeration outcome with activities is replaced by a new outcome that
					// takes the next free value and the old flow. The old outcome is always
					// removed.
					if (valueToAdd != null && outcome.Flow.Activities.Any<Zenranix.Modeler.Workflows.Model.WorkflowActivity>())
					{
						Zenranix.Modeler.Workflows.Model.ConditionOutcome newOutcome = activity.CreateNewOutcome();
						newOutcome.Flow = outcome.Flow;
						activity.Outcomes.Add(newOutcome);
					}
					activity.Outcomes.Remove(outcome);
				}
			}
			// Adds one outcome for each enumeration value still unused; each CreateNewOutcome call
			// takes the next free value.
			while (GetEnumerationValueToAdd(activity) != null)
			{
				activity.Outcomes.Add(activity.CreateNewOutcome());
			}
			// All values are used at this point, so CreateNewOutcome returns an outcome with no
			// ValueId, which serves as the empty outcome.
			if (emptyOutcome == null)
			{
				activity.Outcomes.Add(activity.CreateNewOutcome());
				return;
			}
			// The existing empty outcome is moved to the end of the list when no outcome matched a
			// known value.
			if (!hasKnownValue)
			{
				activity.Outcomes.Remove(emptyOutcome);
				activity.Outcomes.Add(emptyOutcome);
			}
		}

		/// <summary>
		/// Makes the outcome list a single void outcome. Extras are dropped from the end, and a
		/// non-void remaining outcome is replaced while its flow is kept.
		/// </summary>
		private static void GenerateVoidOutcomes(Zenranix.Modeler.Workflows.Model.ConditionOutcomeActivity activity)
		{
			while (activity.Outcomes.Count > 1)
			{
				activity.Outcomes.Remove(activity.Outcomes.Last<Zenranix.Modeler.Workflows.Model.ConditionOutcome>());
			}
			if (activity.Outcomes.Any<Zenranix.Modeler.Workflows.Model.ConditionOutcome>())
			{
				Zenranix.Modeler.Workflows.Model.ConditionOutcome outcome = activity.Outcomes[0];
				if (outcome is Zenranix.Modeler.Workflows.Model.VoidConditionOutcome)
				{
					return;
				}
				Zenranix.Modeler.Workflows.Model.ConditionOutcome newOutcome = activity.CreateNewOutcome();
				newOutcome.Flow = outcome.Flow;
				activity.Outcomes[0] = newOutcome;
				return;
			}
			activity.Outcomes.Add(activity.CreateNewOutcome());
		}

		/// <summary>
		/// Creates, but does not add, an outcome fitting the condition type. Returns null for a
		/// type problem or an unsupported type. An enumeration outcome takes the first unused
		/// value, or no value when all are used.
		/// </summary>
		internal static Zenranix.Modeler.Workflows.Model.ConditionOutcome CreateNewOutcome(this Zenranix.Modeler.Workflows.Model.ConditionOutcomeActivity activity)
		{
			if (activity.GetTypeProblem().HasValue)
			{
				return null;
			}
			if (activity.ConditionType.IsBoolean)
			{
				return new Zenranix.Modeler.Workflows.Model.BooleanConditionOutcome(activity)
				{
					Value = GetBooleanValueToAdd(activity)
				};
			}
			if (!activity.ConditionType.IsEnumeration)
			{
				if (!activity.ConditionType.IsVoid)
				{
					return null;
				}
				return new Zenranix.Modeler.Workflows.Model.VoidConditionOutcome(activity);
			}
			Zenranix.Modeler.Enumerations.IEnumerationValue valueToAdd = GetEnumerationValueToAdd(activity);
			if (valueToAdd != null)
			{
				return new Zenranix.Modeler.Workflows.Model.EnumerationValueConditionOutcome(activity)
				{
					ValueId = valueToAdd.Identifier
				};
			}
			return new Zenranix.Modeler.Workflows.Model.EnumerationValueConditionOutcome(activity);
		}

		/// <summary>
		/// Gives the value for the next boolean outcome. It is false only when exactly one boolean
		/// outcome exists and it is true; otherwise true. Example: none gives true; [true] gives
		/// false; [false] gives true; two or more give true.
		/// </summary>
		private static bool GetBooleanValueToAdd(Zenranix.Modeler.Workflows.Model.ConditionOutcomeActivity activity)
		{
			var outcomes = activity.Outcomes.OfType<Zenranix.Modeler.Workflows.Model.BooleanConditionOutcome>().ToList<Zenranix.Modeler.Workflows.Model.BooleanConditionOutcome>();
			return outcomes.Count != 1 || !outcomes[0].Value;
		}

		/// <summary>
		/// Returns the first enumeration value, in the enumeration's order, that no enumeration
		/// outcome uses yet, or null when all are used. The used-values query is lazy, so it
		/// reflects the outcome list at call time.
		/// </summary>
		private static Zenranix.Modeler.Enumerations.IEnumerationValue GetEnumerationValueToAdd(Zenranix.Modeler.Workflows.Model.ConditionOutcomeActivity activity)
		{
			Zenranix.Modeler.Enumerations.IEnumeration enumeration = activity.ConditionType.EnumerationId.Resolve(activity);
			IEnumerable<Zenranix.Modeler.Enumerations.EnumerationValueIdentifier> usedValues = from o in activity.Outcomes.OfType<Zenranix.Modeler.Workflows.Model.EnumerationValueConditionOutcome>()
				select o.ValueId;
			return enumeration.Values.Where((Zenranix.Modeler.Enumerations.IEnumerationValue v) => !usedValues.Contains(v.Identifier)).FirstOrDefault<Zenranix.Modeler.Enumerations.IEnumerationValue>();
		}

		/// <summary>
		/// Sets an outcome's value and keeps values unique by swapping. The sibling outcome that
		/// already holds the target value receives this outcome's old value. Values of the wrong
		/// type, and unchanged values, are ignored.
		/// </summary>
		internal static void SetValue(this Zenranix.Modeler.Workflows.Model.ConditionOutcome outcome, object value)
		{
			switch (outcome)
			{
				case Zenranix.Modeler.Workflows.Model.BooleanConditionOutcome o:
				{
					if (!(value is bool b1) || o.Value == b1)
					{
						break;
					}
					// Example: outcomes true and false; setting the true outcome to false turns
					// the other one into true.
					Zenranix.Modeler.Workflows.Model.BooleanConditionOutcome currentOutcome = o.ConditionActivity.Outcomes.OfType<Zenranix.Modeler.Workflows.Model.BooleanConditionOutcome>().FirstOrDefault((Zenranix.Modeler.Workflows.Model.BooleanConditionOutcome o) => o.Value == b1);
					if (currentOutcome != null)
					{
						currentOutcome.Value = o.Value;
					}
					o.Value = b1;
					return;
				}
				case Zenranix.Modeler.Workflows.Model.EnumerationValueConditionOutcome oEnum:
				{
					Zenranix.Modeler.Enumerations.IEnumerationValue eValue;
					// Same swap for enumeration values, by identifier. Example: outcomes A and B;
					// setting the A outcome to B gives the other outcome A.
					if ((eValue = (value as Zenranix.Modeler.Enumerations.IEnumerationValue)) != null)
					{
						if (oEnum.ValueId == eValue.Identifier)
						{
							break;
						}
						Zenranix.Modeler.Workflows.Model.EnumerationValueConditionOutcome currentOutcome2 = oEnum.ConditionActivity.Outcomes.OfType<Zenranix.Modeler.Workflows.Model.EnumerationValueConditionOutcome>().FirstOrDefault((Zenranix.Modeler.Workflows.Model.EnumerationValueConditionOutcome o) => o.ValueId == eValue.Identifier);
						if (currentOutcome2 != null)
						{
							currentOutcome2.ValueId = oEnum.ValueId;
						}
						oEnum.ValueId = eValue.Identifier;
						return;
					}
					// Null makes this the empty outcome; an existing empty outcome takes over this
					// outcome's previous value.
					if (value == null)
					{
						if (oEnum.ValueId == null)
						{
							return;
						}
						Zenranix.Modeler.Workflows.Model.EnumerationValueConditionOutcome currentOutcome3 = oEnum.ConditionActivity.Outcomes.OfType<Zenranix.Modeler.Workflows.Model.EnumerationValueConditionOutcome>().FirstOrDefault((Zenranix.Modeler.Workflows.Model.EnumerationValueConditionOutcome o) => o.ValueId == null);
						if (currentOutcome3 != null)
						{
							currentOutcome3.ValueId = oEnum.ValueId;
						}
						oEnum.ValueId = null;
						return;
					}
					break;
				}
				default:
					break;
			}
		}

		/// <summary>
		/// The microflow id is set first so the mapping and outcome steps run against the new
		/// microflow. Outcomes are regenerated after the mappings are rebuilt.
		/// </summary>
		internal static void SetMicroflow(this Zenranix.Modeler.Workflows.Model.CallMicroflowTask task, Zenranix.Modeler.Microflows.MicroflowIdentifier microflowId)
		{
			task.MicroflowId = microflowId;
			task.UpdateMapping();
			task.GenerateOutcomes();
		}

		/// <summary>
		/// Rebuilds one parameter mapping per parameter of the called microflow, in parameter
		/// order. A mapping whose parameter name still exists keeps its expression, and mappings
		/// for removed parameters are dropped. A parameter without an expression is filled with
		/// $WorkflowContext when that is the only scope variable of a fitting type.
		/// </summary>
		internal static void UpdateMapping(this Zenranix.Modeler.Workflows.Model.CallMicroflowTask task)
		{
			Zenranix.Modeler.Microflows.IMicroflow microflow = task.Microflow;
			if (microflow == null)
			{
				task.ParameterMappings.Clear();
				return;
			}
			// The only scope variable is WorkflowContext, typed as an object of the enclosing
			// workflow's parameter entity. The list is empty when the task is not inside a
			// workflow.
			Zenranix.Modeler.Microflows.Variable[] scopeVariables = (from workflow in Option.From<Zenranix.Modeler.Workflows.Model.Workflow>(task.GetWorkflow())
				select workflow.ParameterEntity.Select(e => e.Identifier).ValueOrDefault() into entity
				select new Zenranix.Modeler.Microflows.Variable("WorkflowContext", Zenranix.Modeler.Common.DataType.Object(entity), true, null) into variable
				select new Zenranix.Modeler.Microflows.Variable[]
				{
					variable
				}).ValueOrElse(() => Array.Empty<Zenranix.Modeler.Microflows.Variable>());
			var mappings = new List<Zenranix.Modeler.Workflows.Model.MicroflowCallParameterMapping>();
			foreach (Zenranix.Modeler.Microflows.IMicroflowParameter parameter in microflow.GetParameters())
			{
				Zenranix.Modeler.Microflows.Expressions.MicroflowExpression expression = null;
				// Old mappings are matched by parameter name, so an existing expression survives a
				// parameter being moved.
				Zenranix.Modeler.Workflows.Model.MicroflowCallParameterMapping oldMapping = task.ParameterMappings.FirstOrDefault((Zenranix.Modeler.Workflows.Model.MicroflowCallParameterMapping p) => p.ParameterId.Name == parameter.Name);
				if (oldMapping != null)
				{
					expression = oldMapping.Expression;
				}
				if (expression == null)
				{
					// Automatic filling needs exactly one fitting variable; with no match the
					// expression stays null.
					var matches = scopeVariables.Where((Zenranix.Modeler.Microflows.Variable scopeVar) => scopeVar.DataType.CanBeUsedAs(microflow, parameter.Type)).ToList<Zenranix.Modeler.Microflows.Variable>();
					if (matches.Count == 1)
					{
						expression = MicroflowExpression.FromString("$" + matches[0].Name);
					}
				}
				mappings.Add(new Zenranix.Modeler.Workflows.Model.MicroflowCallParameterMapping(task)
				{
					ParameterId = (Zenranix.Modeler.Microflows.MicroflowParameterIdentifier)parameter.Identifier,
					Expression = expression
				});
			}
			// Replaced in one step after all mappings are built, so old expressions stay readable
			// while new mappings are created.
			task.ParameterMappings.Clear();
			task.ParameterMappings.AddRange(mappings);
		}

		/// <summary>
		/// Same rebuild for a call-workflow activity, except that the called workflow has a single
		/// parameter. The result is always exactly one mapping, or none when no workflow is set.
		/// </summary>
		internal static void UpdateMapping(this Zenranix.Modeler.Workflows.Model.CallWorkflowActivity activity)
		{
			Zenranix.Modeler.Workflows.Model.Workflow workflow = activity.Workflow;
			if (workflow == null)
			{
				activity.ParameterMappings.Clear();
				return;
			}
			Zenranix.Modeler.Microflows.Variable[] scopeVariables = (from w in Option.From<Zenranix.Modeler.Workflows.Model.Workflow>(activity.GetWorkflow())
				select w.ParameterEntity.Select(e => e.Identifier).ValueOrDefault() into entity
				select new Zenranix.Modeler.Microflows.Variable("WorkflowContext", Zenranix.Modeler.Common.DataType.Object(entity), true, null) into variable
				select new Zenranix.Modeler.Microflows.Variable[]
				{
					variable
				}).ValueOrElse(() => Array.Empty<Zenranix.Modeler.Microflows.Variable>());
			var mappings = new List<Zenranix.Modeler.Workflows.Model.WorkflowCallParameterMapping>();
			Zenranix.Modeler.Microflows.Expressions.MicroflowExpression expression = null;
			// The old expression is kept when a mapping already exists for a parameter with the
			// same name.
			Zenranix.Modeler.Workflows.Model.WorkflowCallParameterMapping oldMapping = activity.ParameterMappings.FirstOrDefault((Zenranix.Modeler.Workflows.Model.WorkflowCallParameterMapping p) => p.ParameterId.Name == workflow.Parameter.Name);
			expression = oldMapping?.Expression;
			if (expression == null)
			{
				var matches = scopeVariables.Where((Zenranix.Modeler.Microflows.Variable scopeVar) => scopeVar.DataType.CanBeUsedAs(workflow, workflow.Parameter.Type)).ToList<Zenranix.Modeler.Microflows.Variable>();
				if (matches.Count == 1)
				{
					expression = MicroflowExpression.FromString("$" + matches[0].Name);
				}
			}
			mappings.Add(new Zenranix.Modeler.Workflows.Model.WorkflowCallParameterMapping(activity)
			{
				ParameterId = (Zenranix.Modeler.Workflows.Model.ParameterIdentifier)workflow.Parameter.Identifier,
				Expression = expression
			});
			activity.ParameterMappings.Clear();
			activity.ParameterMappings.AddRange(mappings);
		}

		/// <summary>
		/// Both overloads share DoPostInsert; they differ only in the static type they accept.
		/// </summary>
		internal static void PostInsert(this Zenranix.Modeler.Workflows.Model.WorkflowActivity activity)
		{
			DoPostInsert(activity);
		}

		internal static void PostInsert(this Zenranix.Modeler.Workflows.Model.BoundaryEvent boundaryEvent)
		{
			DoPostInsert(boundaryEvent);
		}

		/// <summary>
		/// Collects the element's local usages before any renaming, then makes the name of every
		/// activity inside the element unique, updating those usages. Only after that does it call
		/// OnPostInsert on every IPostInsert object inside the element.
		/// </summary>
		private static void DoPostInsert(Zenranix.Modeler.Common.IDocumentObject element)
		{
			Zenranix.Modeler.Common.LocalUsages localUsages = Zenranix.Modeler.Common.LocalUsages.Collect(element);
			element.GetAllStorageObjects<Zenranix.Modeler.Workflows.Model.WorkflowActivity>().ForEach(delegate (Zenranix.Modeler.Workflows.Model.WorkflowActivity a)
			{
				a.FixActivityName(localUsages);
			});
			element.GetAllStorageObjects<Zenranix.Modeler.Common.IPostInsert>().ForEach(delegate (Zenranix.Modeler.Common.IPostInsert a)
			{
				a.OnPostInsert();
			});
		}

		/// <summary>
		/// Gives the activity a name that no other named object in its workflow uses, starting from
		/// the activity's name prefix. The rename is also applied to each collected local usage.
		/// When the unique name equals the current one, nothing changes.
		/// </summary>
		internal static void FixActivityName(this Zenranix.Modeler.Workflows.Model.WorkflowActivity activity, Zenranix.Modeler.Common.LocalUsages localUsages)
		{
			Zenranix.Modeler.Workflows.Model.Workflow workflow = activity.GetWorkflow();
			// The activity itself is excluded, so its current name counts as free; outside a
			// workflow every name is free.
			HashSet<string> takenNames = (workflow?.GetAllStorageObjects<Zenranix.Modeler.Common.INamedDocumentObject>().Where((Zenranix.Modeler.Common.INamedDocumentObject e) => e != activity).Select((Zenranix.Modeler.Common.INamedDocumentObject o) => o.Name).ToSet<string>()) ?? new HashSet<string>();
			string oldName = activity.Name;
			string newName = Zenranix.Modeler.Common.NameUtil.GetUniqueName(activity, activity.GetNamePrefix(), takenNames);
			if (oldName == newName)
			{
				return;
			}
			activity.Name = newName;
			localUsages.ForEach(delegate (Zenranix.Modeler.Common.LocalUsage u)
			{
				u.LocalIdentifier.UpdateName(activity, oldName, newName);
			});
		}

		/// <summary>
		/// Renames through the shared renamer with a do step and an undo step. The do step sets
		/// newName and updates local usages in the document from oldName to newName. The undo step
		/// restores oldName and reverses the usage update. Returns the renamer's result.
		/// </summary>
		internal static bool Rename(this Zenranix.Modeler.Workflows.Model.WorkflowActivity activity, Zenranix.Modeler.Common.ActionMode mode, string newName)
		{
			string oldName = activity.Name;
			IEnumerable<string> takenNames = from w in activity.GetWorkflow().GetAllStorageObjects<Zenranix.Modeler.Common.INamedDocumentObject>()
				select w.Name;
			return Zenranix.Modeler.Utility.DIContainer.ServiceLocator.ObsoleteResolve<Zenranix.Modeler.Operations.IRenamer>().Rename(activity.GetProject(), mode, activity, Zenranix.Modeler.Workflows.Model.WorkflowActivity.NameConfig, oldName, newName, takenNames, delegate
			{
				activity.Name = newName;
				Zenranix.Modeler.Common.DocumentLocalUsagesUtil.UpdateLocalUsagesForRename(activity.GetDocument(), activity, oldName, newName);
			}, delegate
			{
				activity.Name = oldName;
				Zenranix.Modeler.Common.DocumentLocalUsagesUtil.UpdateLocalUsagesForRename(activity.GetDocument(), activity, newName, oldName);
			});
		}

		/// <summary>
		/// Finds the name of the first page variable available at subject that can be used as a
		/// user task. The result is empty when there is none.
		/// </summary>
		private static Zenranix.Modeler.Utility.Option<string> GetUserTaskVariable(this Zenranix.Modeler.WebUI.Forms.ConditionSettings.IConditionallyVisible subject)
		{
			string variable = (from pageVariable in Zenranix.Modeler.WebUI.Pages.PageVariable.GetAllAvailable(subject, null)
				where pageVariable.Type.CanBeUsedAs(subject, Zenranix.Modeler.Workflows.MicroflowActions.WorkflowDataTypes.UserTask)
				select pageVariable.Name).FirstOrDefault();
			return Option.From<string>(variable);
		}

		/// <summary>
		/// Builds an extra visibility condition for a set-task-outcome action: the user task
		/// variable's state attribute must equal the InProgress value of the task state
		/// enumeration. The result is empty when the action's container is not conditionally
		/// visible or no user task variable is available.
		/// </summary>
		internal static Zenranix.Modeler.Utility.Option<Zenranix.Modeler.Microflows.Expressions.MicroflowExpression> GetAdditionalVisibilityConstraint(this Zenranix.Modeler.Workflows.Pages.Actions.SetTaskOutcomeClientAction action)
		{
			Zenranix.Modeler.WebUI.Forms.ConditionSettings.IConditionallyVisible subject = action.Container as Zenranix.Modeler.WebUI.Forms.ConditionSettings.IConditionallyVisible;
			if (subject == null)
			{
				return Option.None;
			}
			return from variable in subject.GetUserTaskVariable()
				select $"${variable}/{WorkflowModuleIdentifiers.WorkflowUserTaskState.Name} = {WorkflowModuleIdentifiers.WorkflowUserTaskStateEnum}.InProgress" into condition
				select MicroflowExpression.FromString(condition);
		}

		/// <summary>
		/// Checks that a page fits a task. One parameter must accept mainType. If the page has more
		/// than one parameter and a data entity is given, another parameter must accept that
		/// entity. No parameter may be left over. Returns the first problem found, or none.
		/// </summary>
		internal static Zenranix.Modeler.Utility.Option<Zenranix.Modeler.Common.ProblemDescription> CheckPageSignature(Zenranix.Modeler.WebUI.Forms.Documents.Pages.Page page, Zenranix.Modeler.Common.DataType mainType, Zenranix.Modeler.Utility.Option<Zenranix.Modeler.DomainModels.IEntity> dataEntity)
		{
			if (page.Parameters.Count == 0)
			{
				return Zenranix.Modeler.Common.ProblemDescriptions.CE7410__SELECTED_PAGE_SHOULD_ACCEPT_PARAMETER_OF_TYPE(page.Name, mainType.ToString(false));
			}
			// Quoted type names of all page parameters, joined into one text for the problem
			// message.
			string expectedParams = (from p in page.Parameters
				select "'" + p.Type.ToString(false) + "'").CommasAnd(" and ");
			Zenranix.Modeler.WebUI.Pages.PageParameter mainParameter = page.Parameters.FirstOrDefault((Zenranix.Modeler.WebUI.Pages.PageParameter p) => mainType.CanBeUsedAs(page, p.Type));
			if (mainParameter == null)
			{
				return Zenranix.Modeler.Common.ProblemDescriptions.CE7412__SELECTED_PAGE_SHOULD_ACCEPT_PARAMETER_OF_TYPE_BUT_EXPECTS_PARAMS_OF_TYPES(page.Name, mainType.ToString(false), expectedParams);
			}
			var parameters = new List<Zenranix.Modeler.WebUI.Pages.PageParameter> { mainParameter };
			// Example: page parameters (UserTask, Order) with main type UserTask and data entity
			// Order pass. With data entity Customer instead, no context parameter matches and
			// CE7412 is returned.
			if (page.Parameters.Count > 1 && dataEntity.HasValue)
			{
				Zenranix.Modeler.Common.DataType dataType = Zenranix.Modeler.Common.DataType.Object(dataEntity.Value);
				Zenranix.Modeler.WebUI.Pages.PageParameter contextParameter = page.Parameters.FirstOrDefault((Zenranix.Modeler.WebUI.Pages.PageParameter p) => dataType.CanBeUsedAs(page, p.Type));
				if (contextParameter == null)
				{
					return Zenranix.Modeler.Common.ProblemDescriptions.CE7412__SELECTED_PAGE_SHOULD_ACCEPT_PARAMETER_OF_TYPE_BUT_EXPECTS_PARAMS_OF_TYPES(page.Name, dataType.ToString(false), expectedParams);
				}
				parameters.Add(contextParameter);
			}
			// Any parameter not matched above cannot be supplied. Example: page parameters
			// (UserTask, Order) with no data entity report Order via CE1568.
			Zenranix.Modeler.WebUI.Pages.PageParameter extraParameter = page.Parameters.Except(parameters).FirstOrDefault<Zenranix.Modeler.WebUI.Pages.PageParameter>();
			if (extraParameter != null)
			{
				return Zenranix.Modeler.Common.ProblemDescriptions.CE1568__SELECTED_PAGE_EXPECTS_OBJECT_TYPE_WHICH_NOT_AVAILABLE_HERE(page.Name, extraParameter.Type.ToString(false));
			}
			return Option.None;
		}

		/// <summary>
		/// Creates a call-microflow task for a microflow when container is a flow, otherwise
		/// returns none. The caption is the microflow's workflow action caption, or its
		/// de-camel-cased name. Mappings and outcomes are generated at once, in that order.
		/// </summary>
		internal static Zenranix.Modeler.Utility.Option<Zenranix.Modeler.Workflows.Model.CallMicroflowTask> CreateMicroflowTask(Zenranix.Modeler.Microflows.Microflow action, Zenranix.Modeler.Common.IDocumentObject container)
		{
			if (!(container is Zenranix.Modeler.Workflows.Model.Flow flow))
			{
				return Option.None;
			}
			var result = new Zenranix.Modeler.Workflows.Model.CallMicroflowTask(flow)
			{
				Caption = action.WorkflowActionInfo?.Caption ?? Zenranix.Modeler.Utility.StringUtil.DeCamelCase(action.Name),
				MicroflowId = action.Identifier
			};
			result.UpdateMapping();
			result.GenerateOutcomes();
			return (Zenranix.Modeler.Utility.Option<Zenranix.Modeler.Workflows.Model.CallMicroflowTask>)result;
		}

		/// <summary>
		/// Creates a call-workflow activity for workflow when container is a flow, otherwise
		/// returns none. The caption is the de-camel-cased workflow name, and the parameter mapping
		/// is built at once.
		/// </summary>
		internal static Zenranix.Modeler.Utility.Option<Zenranix.Modeler.Workflows.Model.CallWorkflowActivity> CreateCallWorkflowActivity(Zenranix.Modeler.Workflows.Model.Workflow workflow, Zenranix.Modeler.Common.IDocumentObject container)
		{
			if (!(container is Zenranix.Modeler.Workflows.Model.Flow flow))
			{
				return Option.None;
			}
			var result = new Zenranix.Modeler.Workflows.Model.CallWorkflowActivity(flow)
			{
				Caption = Zenranix.Modeler.Utility.StringUtil.DeCamelCase(workflow.Name),
				WorkflowId = workflow.Identifier
			};
			result.UpdateMapping();
			return (Zenranix.Modeler.Utility.Option<Zenranix.Modeler.Workflows.Model.CallWorkflowActivity>)result;
		}

		/// <summary>
		/// True for end activities, end-of-boundary-path activities and jumps. A user task or
		/// condition outcome activity counts as an end only when it has outcomes and every outcome
		/// flow is ended; any other activity is false.
		/// </summary>
		internal static bool IsEnd(this Zenranix.Modeler.Workflows.Model.WorkflowActivity activity)
		{
			if (activity is Zenranix.Modeler.Workflows.Model.EndWorkflowActivity || activity is Zenranix.Modeler.Workflows.Model.EndOfBoundaryEventPathActivity || activity is Zenranix.Modeler.Workflows.Model.JumpToActivity)
			{
				return true;
			}
			if (activity is Zenranix.Modeler.Workflows.Model.UserTaskActivity task)
			{
				// The Any check is needed because All is true for an empty list; a branching
				// activity without outcomes does not end the flow.
				return task.Outcomes.Any<Zenranix.Modeler.Workflows.Model.UserTaskOutcome>() && AllOutcomesEnded(task.Outcomes);
			}
			if (activity is Zenranix.Modeler.Workflows.Model.ConditionOutcomeActivity outcomeActivity)
			{
				return outcomeActivity.Outcomes.Any<Zenranix.Modeler.Workflows.Model.ConditionOutcome>() && AllOutcomesEnded(outcomeActivity.Outcomes);
			}
			return false;
		}

		/// <summary>
		/// A flow is ended when its last activity is an end. For an empty flow, last is null, none
		/// of the type patterns in IsEnd match, and the result is false.
		/// </summary>
		internal static bool IsEnded(this Zenranix.Modeler.Workflows.Model.Flow flow)
		{
			Zenranix.Modeler.Workflows.Model.WorkflowActivity last = flow.Activities.LastOrDefault<Zenranix.Modeler.Workflows.Model.WorkflowActivity>();
			return last.IsEnd();
		}

		/// <summary>
		/// True when every outcome's flow is ended, ignoring exclude when one is given.
		/// </summary>
		private static bool AllOutcomesEnded(IEnumerable<Zenranix.Modeler.Workflows.Model.Outcome> outcomes, Zenranix.Modeler.Workflows.Model.Outcome exclude = null)
		{
			if (exclude != null)
			{
				return outcomes.Where((Zenranix.Modeler.Workflows.Model.Outcome o) => o != exclude).All((Zenranix.Modeler.Workflows.Model.Outcome o) => o.Flow.IsEnded());
			}
			return outcomes.All((Zenranix.Modeler.Workflows.Model.Outcome o) => o.Flow.IsEnded());
		}

		/// <summary>
		/// Activity types a jump may target. The caller compares exact runtime types, so subclasses
		/// of these types are not included.
		/// </summary>
		public static List<Type> CreateJumpableActivitiesList()
		{
			var jumpableActivities = new List<Type>();
			jumpableActivities.Add(typeof(Zenranix.Modeler.Workflows.Model.ExclusiveSplitActivity));
			jumpableActivities.Add(typeof(Zenranix.Modeler.Workflows.Model.ParallelSplitActivity));
			jumpableActivities.Add(typeof(Zenranix.Modeler.Workflows.Model.SingleUserTaskActivity));
			jumpableActivities.Add(typeof(Zenranix.Modeler.Workflows.Model.MultiUserTaskActivity));
			jumpableActivities.Add(typeof(Zenranix.Modeler.Workflows.Model.CallMicroflowTask));
			jumpableActivities.Add(typeof(Zenranix.Modeler.Workflows.Model.CallWorkflowActivity));
			jumpableActivities.Add(typeof(Zenranix.Modeler.Workflows.Model.WaitForNotificationActivity));
			jumpableActivities.Add(typeof(Zenranix.Modeler.Workflows.Model.WaitForTimerActivity));
			jumpableActivities.Add(typeof(Zenranix.Modeler.Workflows.Model.EndOfBoundaryEventPathActivity));
			jumpableActivities.Add(typeof(Zenranix.Modeler.Workflows.Model.EndOfParallelSplitPathActivity));
			return jumpableActivities;
		}

		/// <summary>
		/// Lists every activity in the source's workflow whose exact type is jumpable and which
		/// IsValidJumpTarget accepts from the source's position. An empty workflow gives an empty
		/// array.
		/// </summary>
		public static Zenranix.Modeler.Workflows.Model.WorkflowActivity[] GetAllowedToJumpActivities(Zenranix.Modeler.Workflows.Model.IWorkflowElement sourceJumpActivity)
		{
			Zenranix.Modeler.Workflows.Model.WorkflowActivity[] allWorkflowActivities = sourceJumpActivity.GetWorkflow().GetAllStorageObjects<Zenranix.Modeler.Workflows.Model.WorkflowActivity>().ToArray<Zenranix.Modeler.Workflows.Model.WorkflowActivity>();
			if (allWorkflowActivities.Length == 0)
			{
				return Array.Empty<Zenranix.Modeler.Workflows.Model.WorkflowActivity>();
			}
			List<Zenranix.Modeler.Common.IDocumentObject> sourceActivityContainers = sourceJumpActivity.GetAllContainers().ToList<Zenranix.Modeler.Common.IDocumentObject>();
			List<Type> allowedActivityTypes = CreateJumpableActivitiesList();
			return (from candidateActivity in allWorkflowActivities
				where allowedActivityTypes.Contains(candidateActivity.GetType()) && WorkflowUtils.IsValidJumpTarget(candidateActivity, sourceActivityContainers)
				select candidateActivity).ToArray<Zenranix.Modeler.Workflows.Model.WorkflowActivity>();
		}

		/// <summary>
		/// Decides whether a jump placed inside sourceActivityContainers may go to targetActivity,
		/// by comparing the boundary event paths and non-linear paths the two sit in.
		/// </summary>
		private static bool IsValidJumpTarget(Zenranix.Modeler.Workflows.Model.WorkflowActivity targetActivity, List<Zenranix.Modeler.Common.IDocumentObject> sourceActivityContainers)
		{
			List<Zenranix.Modeler.Common.IDocumentObject> targetActivityContainers = targetActivity.GetAllContainers().ToList<Zenranix.Modeler.Common.IDocumentObject>();
			Zenranix.Modeler.Common.IDocumentObject targetBoundaryEvent = targetActivityContainers.FirstOrDefault((Zenranix.Modeler.Common.IDocumentObject c) => c is Zenranix.Modeler.Workflows.Model.BoundaryEvent);
			// A target inside a boundary event path is reachable only from within that same
			// boundary event.
			if (targetBoundaryEvent != null && !sourceActivityContainers.Contains(targetBoundaryEvent))
			{
				return false;
			}
			Zenranix.Modeler.Common.IDocumentObject sourceNonLinearPath = sourceActivityContainers.FirstOrDefault(new Func<Zenranix.Modeler.Common.IDocumentObject, bool>(WorkflowUtils.IsNonLinearPath));
			Zenranix.Modeler.Common.IDocumentObject targetNonLinearPath = targetActivityContainers.FirstOrDefault(new Func<Zenranix.Modeler.Common.IDocumentObject, bool>(WorkflowUtils.IsNonLinearPath));
			// Both in the same non-linear path, or both outside any, is allowed.
			if (targetNonLinearPath == sourceNonLinearPath)
			{
				return true;
			}
			// A source inside a non-linear path cannot jump to a target outside it or in a
			// different one.
			if (sourceNonLinearPath != null)
			{
				return false;
			}
			// The source is not in a non-linear path but the target is. This is allowed only from
			// inside an interrupting timer path.
			Zenranix.Modeler.Workflows.Model.InterruptingTimerBoundaryEvent sourceInterruptingPath = sourceActivityContainers.OfType<Zenranix.Modeler.Workflows.Model.InterruptingTimerBoundaryEvent>().FirstOrDefault<Zenranix.Modeler.Workflows.Model.InterruptingTimerBoundaryEvent>();
			if (sourceInterruptingPath == null)
			{
				return false;
			}
			Zenranix.Modeler.Workflows.Model.WorkflowActivity interruptionBlockActivity = sourceInterruptingPath.Container as Zenranix.Modeler.Workflows.Model.WorkflowActivity;
			Zenranix.Modeler.Common.IDocumentObject interruptionBlockNonLinearPath = ((interruptionBlockActivity != null) ? interruptionBlockActivity.GetAllContainers().FirstOrDefault(new Func<Zenranix.Modeler.Common.IDocumentObject, bool>(WorkflowUtils.IsNonLinearPath)) : null);
			// Allowed when the target sits inside the activity that owns the interrupting event,
			// or shares that activity's non-linear path.
			return (interruptionBlockActivity != null && targetActivityContainers.Contains(interruptionBlockActivity)) || targetNonLinearPath == interruptionBlockNonLinearPath;
		}

		/// <summary>
		/// True when nothing above the flow's container is a parallel split outcome or a
		/// non-interrupting timer event.
		/// </summary>
		private static bool CanBeEnded(Zenranix.Modeler.Workflows.Model.Flow flow)
		{
			return !flow.Container.GetAllContainers().Any(new Func<Zenranix.Modeler.Common.IDocumentObject, bool>(WorkflowUtils.IsNonLinearPath));
		}

		/// <summary>
		/// Tells whether a jump may be added to flow at index. Only the end of a nested, not yet
		/// ended flow qualifies, and never inside a non-linear path or in the workflow's top-level
		/// flow. If a sibling outcome path is still open, the jump is allowed. Otherwise the same
		/// question is asked for the position right after the parent activity, moving outward until
		/// a rule decides.
		/// </summary>
		public static bool AllowJumpActivity(Zenranix.Modeler.Workflows.Model.Flow flow, int index)
		{
			Zenranix.Modeler.Workflows.Model.IWorkflowElement container = flow.Container;
			// index < Count means the jump would not be last; a jump is allowed only as the final
			// activity.
			if (container == null || container is Zenranix.Modeler.Workflows.Model.Workflow || IsNonLinearPath(container) || index < flow.Activities.Count || flow.IsEnded())
			{
				return false;
			}
			// Inside an interrupting timer path a jump is always allowed.
			if (container is Zenranix.Modeler.Workflows.Model.InterruptingTimerBoundaryEvent)
			{
				return true;
			}
			Zenranix.Modeler.Workflows.Model.WorkflowActivity parentActivity = container.GetUntypedContainer() as Zenranix.Modeler.Workflows.Model.WorkflowActivity;
			if (parentActivity == null)
			{
				return false;
			}
			var parentOutcomes = Enumerable.Empty<Zenranix.Modeler.Workflows.Model.Outcome>();
			switch (parentActivity)
			{
				case Zenranix.Modeler.Workflows.Model.UserTaskActivity userTaskActivity:
					parentOutcomes = userTaskActivity.Outcomes;
					break;
				case Zenranix.Modeler.Workflows.Model.ConditionOutcomeActivity conditionOutcomeActivity:
					parentOutcomes = conditionOutcomeActivity.Outcomes;
					break;
			}
			// Example: a decision with outcomes A and B; adding a jump at the end of A is allowed
			// when B's flow is not yet ended.
			if (parentOutcomes.Where((Zenranix.Modeler.Workflows.Model.Outcome o) => o.Flow != flow).Select((Zenranix.Modeler.Workflows.Model.Outcome o) => o.Flow).Any((Zenranix.Modeler.Workflows.Model.Flow f) => !f.IsEnded()))
			{
				return true;
			}
			// When every other path has ended, the jump is allowed only if one could be added
			// right after the parent. Example: parent at index 1 of a two-activity flow gives
			// nextIndex 2, equal to Count, so the check continues outward. If an activity follows
			// the parent, nextIndex is below Count and the answer is false.
			int nextIndex = parentActivity.Container.Activities.IndexOf(parentActivity) + 1;
			return WorkflowUtils.AllowJumpActivity(parentActivity.Container, nextIndex);
		}

		/// <summary>
		/// End activities follow the jump rules and are also barred anywhere below a non-linear
		/// path.
		/// </summary>
		public static bool AllowEndActivity(Zenranix.Modeler.Workflows.Model.Flow flow, int index)
		{
			return WorkflowUtils.CanBeEnded(flow) && WorkflowUtils.AllowJumpActivity(flow, index);
		}

		/// <summary>
		/// Parallel split outcomes and non-interrupting timer events run alongside other paths, so
		/// the jump and end rules treat them as non-linear.
		/// </summary>
		public static bool IsNonLinearPath(Zenranix.Modeler.Common.IDocumentObject obj)
		{
			return obj is Zenranix.Modeler.Workflows.Model.NonInterruptingTimerBoundaryEvent || obj is Zenranix.Modeler.Workflows.Model.ParallelSplitOutcome;
		}

		public static bool IsInterruptingPath(Zenranix.Modeler.Common.IDocumentObject obj)
		{
			return obj is Zenranix.Modeler.Workflows.Model.InterruptingTimerBoundaryEvent;
		}

		/// <summary>
		/// Returns a description for a non-linear path, or null for any other object.
		/// </summary>
		public static Zenranix.Modeler.Internationalization.LocalizableString? GetPathDescription(Zenranix.Modeler.Common.IDocumentObject path)
		{
			if (path is Zenranix.Modeler.Workflows.Model.ParallelSplitOutcome)
			{
				return "Parallel split";
			}
			if (!(path is Zenranix.Modeler.Workflows.Model.NonInterruptingTimerBoundaryEvent))
			{
				return null;
			}
			return "Non interrupting timer boundary event";
		}
	}
}
