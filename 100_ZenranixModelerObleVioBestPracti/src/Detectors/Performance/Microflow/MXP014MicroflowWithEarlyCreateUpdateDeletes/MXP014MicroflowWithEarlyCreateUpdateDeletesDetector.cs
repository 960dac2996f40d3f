/*
 * Finds microflows whose database-writing create, change, commit or delete activities sit far from
 * an end event. Only microflows with more sequence flows than SMALL_MICROFLOW_THRESHOLD that
 * contain such an activity, including inside loops, are walked. Each walk starts at an enabled end
 * event and follows incoming sequence flows backwards, counting steps and entering loops through
 * their last inner objects. A CUD activity is kept when its record is above the per-microflow
 * threshold from MXP014ThresholdCalculator and a non-CUD activity inside that threshold lies after
 * it. The kept records become one recommendation per microflow and entity.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Analytics;
using System.Collections.Generic;
using System.Linq;
using System;
using Zenranix.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.MicroflowActions.CloseFormActions;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.Microflow.MXP014MicroflowWithEarlyCreateUpdateDeletes;

[Service]
public class MXP014MicroflowWithEarlyCreateUpdateDeletesDetector : SingleBestPracticeDetectorBase
{
    private const string CodeValue = "MXP014";

    /// <summary>
    /// The minimum threshold divided by the percentage, rounded up: 6 / 0.33 = 18.18…, which gives
    /// 19. Only microflows with 20 or more sequence flows are inspected.
    /// </summary>
    public static readonly decimal SMALL_MICROFLOW_THRESHOLD =
        Math.Ceiling(MXP014ThresholdCalculator.MIN_STEPS_FROM_END_EVENT_TO_CUD_ACTIVITY_THRESHOLD / MXP014ThresholdCalculator.THRESHOLD_PERCENT);

    protected override BestPractice BestPractice { get; } =
        new BestPractice(
            BestPracticeCategory.Performance,
            CodeValue,
            "Microflow with Create/Update/Delete activities that are placed too early in the flow",
            BestPracticeBotDocCategoryToUrl.Mxp014,
            BestPracticeBotCodeGroup.Mxp);

    private const string L2_POTENTIAL_IMPACT = "This may affect the performance of your app, due to long-running writes to the database.";

    private const string L2_HOW_TO_FIX = "Refactor the microflow so that Create/Update/Delete activities are closer to the end of the flow.";

    private string ShortDescription(string microflowName, string entityName)
    {
        return $"The microflow '{microflowName}' has Create/Update/Delete activities involving entity '{entityName}' that are placed too early in the flow";
    }

    private string L2Identified(string microflowName, string entityName)
    {
        return $"{CodeValue}: The microflow '{microflowName}' contains Create/Update/Delete activities involving entity '{entityName}' that are placed early in the flow which may result in long-running writes to the database.";
    }

    protected override IEnumerable<BestPracticeBotRecommendation> DetectRecommendations(BestPracticeBotContext context)
    {
        // The Where runs lazily while the ForEach below enumerates it, so a cancellation stops
        // later microflows from being filtered in.
        IEnumerable<Microflows.Microflow> microflows =
            context.ModuleProvider
                .GetModules()
                .SelectMany(m => m.GetDocuments<Microflows.Microflow>(false))
                .Where(m => !context.Progress.IsInspectionCancelled && HasCUDActivitiesAndNotSmall(m));

        var earlyCUDs = new List<CUDActivityAndStepsFromEndEvent>();

        microflows.ForEach(m =>
        {
            if (!context.Progress.IsInspectionCancelled)
            {
                earlyCUDs.AddRange(GetEarlyCUDActivities(m));
            }
        });

        // Groups first by microflow and then by entity, so each microflow gets one recommendation
        // per written entity. The first record is the cause location, and the remaining records
        // are listed under "Other causes".
        return earlyCUDs.GroupBy(activity => activity.microflowObject.GetMicroflow()).SelectMany(g =>
            g.GroupBy(gc => GetEntityFor(gc.microflowObject)).Select(entityAndCUDs =>
            {
                // CUDs found before a split are collected once per incoming branch, so the same
                // activity can occur several times here before Distinct.
                IEnumerable<CUDActivityAndStepsFromEndEvent> activities = entityAndCUDs.Distinct();
                return
                    CreateRecommendationBuilder(activities.First().microflowObject, entityAndCUDs.Key)
                        .WithUsageLocations(activities.Skip(1).Select(gr => gr.microflowObject))
                        .WithAlternativeOtherUsagesMenuLabel("Other causes")
                        .Build();
            }));
    }

    private BestPracticeBotRecommendation.BestPracticeBotRecommendationBuilder CreateRecommendationBuilder(
        IMicroflowObject earlyCUDactivity, IEntity entity)
    {
        var microflowName = earlyCUDactivity.GetMicroflow().Name;
        var entityName = entity.Name;

        return
            BestPracticeBotRecommendation.CreateBuilder()
                .WithBestPractice(BestPractice)
                .WithShortDescriptionForL1(ShortDescription(microflowName, entityName))
                .WithL2Identified(L2Identified(microflowName, entityName))
                .WithL2HowToFix(L2_HOW_TO_FIX)
                .WithL2PotentialImpact(L2_POTENTIAL_IMPACT)
                .WithCauseLocation(RecommendationAnalyticsCauseLocation.ForMicroflowObject(earlyCUDactivity));
    }

    private string GetEntityNameOf(IMicroflowObject earlyCUDactivity)
    {
        return GetEntityFor(earlyCUDactivity).Name;
    }

    /// <summary>
    /// Every record reaching the grouping was accepted by IsCUDActivity, which already requires an
    /// action activity with a resolvable entity. Either exception therefore signals a caller
    /// outside that path.
    /// </summary>
    private IEntity GetEntityFor(IMicroflowObject earlyCUDactivity)
    {
        if (earlyCUDactivity is not ActionActivity)
        {
            throw new ApplicationException("Expected microflow object to be an Action Activity");
        }
        var microflowActivity = earlyCUDactivity as ActionActivity;
        var entityOption = GetEntityFor(microflowActivity!.Action);
        if (!entityOption.HasValue)
        {
            throw new ApplicationException("Could not resolve Entity of the Action");
        }
        return entityOption.Value;
    }

    /// <summary>
    /// A create action resolves to the entity it creates. Any other action type, or an empty
    /// variable name, yields no entity.
    /// </summary>
    private Option<IEntity> GetEntityFor(MicroflowAction action)
    {
        if (action is CreateChangeAction createAction)
        {
            return Option.From(createAction.Entity);
        }

        // Commit, delete and change actions have no entity of their own, so they are resolved
        // through the type of the variable they name.
        string variableName = action switch
        {
            CommitAction commitAction => commitAction.CommitVariableName,
            DeleteAction deleteAction => deleteAction.DeleteVariableName,
            ChangeAction changeAction => changeAction.ChangeVariableName,
            _ => null
        };

        if (string.IsNullOrEmpty(variableName))
        {
            return Option.None;
        }

        return Option.From(action.FindEntityOfVariableType(variableName));
    }

    private bool HasCUDActivitiesAndNotSmall(Microflows.Microflow microflow)
    {
        return microflow.Flows.Count(flow => flow is SequenceFlow) > SMALL_MICROFLOW_THRESHOLD && HasCUDActivities(microflow.ObjectCollection);
    }

    private bool HasCUDActivities(IEnumerable<IMicroflowObject> objects)
    {
        // A loop never counts as a CUD activity itself. Its inner objects are searched recursively
        // instead, so CUDs in nested loops are found.
        return objects.Any(o => o is LoopedActivity a ? HasCUDActivities(a.ObjectCollection) : IsCUDActivity(o));
    }

    private bool HasCUDActivities(IMicroflowObjectCollection objects)
    {
        return HasCUDActivities(objects.Objects);
    }

    private bool IsCUDActivity(IMicroflowObject microflowObject)
    {
        return microflowObject is ActionActivity actionActivity && IsCUDAction(actionActivity.Action);
    }

    private bool IsNonCUDActivity(IMicroflowObject microflowObject)
    {
        // End events are neither CUD nor non-CUD activities, so reaching one never sets the
        // non-CUD flag.
        return microflowObject is not EndEvent && !IsCUDActivity(microflowObject);
    }

    private bool IsCUDAction(MicroflowAction action)
    {
        // A create or change that doesn't commit never writes to the database, so it doesn't count.
        if (action is ChangeItemsAction changeAction && changeAction.Commit == CommitEnum.No)
        {
            return false;
        }

        // The action writes only when an entity resolves and that entity is persistable.
        // Non-persistable entities and unresolved variables yield false.
        Option<IEntity> entityOption = GetEntityFor(action);

        if (!entityOption.HasValue)
        {
            return false;
        }

        IEntity entity = entityOption.Value;

        return entity is not null && entity.Persistable;
    }

    private IEnumerable<CUDActivityAndStepsFromEndEvent> GetEarlyCUDActivities(Microflows.Microflow microflow)
    {
        IEnumerable<IMicroflowObject> endEvents =
            microflow.ObjectCollection.Objects.Where(o => !o.IsDisabled() && o is EndEvent);

        // One tracker is shared by the walks from every end event, so what one walk records also
        // applies to the later walks in the same microflow.
        var visited = new VisitedObjectsTracker();

        var res = endEvents.SelectMany(e => PathHasEarlyCUDActivities(e, visited));

        return res;
    }

    private IEnumerable<CUDActivityAndStepsFromEndEvent> PathHasEarlyCUDActivities(IMicroflowObject microflowObject, VisitedObjectsTracker visited)
    {
        // The threshold depends only on the microflow's size, so every object walked from this end
        // event uses the same value. The first Where is materialised before the flag filter.
        int threshold = MXP014ThresholdCalculator.CalculateThreshold(microflowObject.GetMicroflow());
        return CountStepsToCUDActivity(microflowObject, visited, Enumerable.Empty<CUDActivityAndStepsFromEndEvent>(), 0, false, threshold)
            .Where(r => r.IsAboveThreshold()).ToList()
            .Where(cud => cud.HasFollowingNonCUDsWithinThresholdZone);
    }

    /// <param name = "microflowObject">Object in the microflow whose origin we wish to continue exploring.
    /// If we reach a start event, the recursion will end, and we will return cuds, with any discovered CUDActivities.</param>
    /// <param name = "visited">Objects that have been explored prior.</param>
    /// <param name = "cuds">List of cuds we have encountered so far.</param>
    /// <param name = "stepsFromEndEvent">How far we are from the end event in the microflow.</param>
    /// <param name = "hasFollowingNonCUDsWithinThresholdZone">
    /// True if we encounter an activity that is not a CUD activity.
    /// Used to determine if following adds are within the threshold zone (i.e. too early in the flow)
    /// </param>
    private IEnumerable<CUDActivityAndStepsFromEndEvent> CountStepsToCUDActivity(IMicroflowObject microflowObject, VisitedObjectsTracker visited,
       IEnumerable<CUDActivityAndStepsFromEndEvent> cuds, int stepsFromEndEvent, bool hasFollowingNonCUDsWithinThresholdZone, int threshold)
    {
        // Revisits and disabled objects end this branch and pass the accumulated CUDs through
        // unchanged.
        if (visited.WasVisited(microflowObject) || microflowObject.IsDisabled())
        {
            return cuds;
        }

        if (microflowObject is LoopedActivity loop)
        {
            return CountStepsToCUDActivityAtLoop(loop, visited, cuds, stepsFromEndEvent, hasFollowingNonCUDsWithinThresholdZone, threshold);
        }

        // The record captures the flag as it arrived, meaning whether a non-CUD activity inside
        // the threshold lies between this object and the end event.
        var alsoFound = new CUDActivityAndStepsFromEndEvent(stepsFromEndEvent, microflowObject, hasFollowingNonCUDsWithinThresholdZone, threshold);
        if (IsCUDActivity(microflowObject))
        {
            cuds = AddCUD(cuds, alsoFound);
        }
        else if (IsNonCUDActivity(microflowObject) && !alsoFound.IsAboveThreshold())
        {
            // The flag is set only by non-CUD activities near the end. Because it is passed to the
            // predecessors, every CUD found earlier on this path sees it as true.
            hasFollowingNonCUDsWithinThresholdZone = true;
        }

        // An object without incoming flows, such as a start event, ends the branch. Otherwise each
        // incoming branch is walked with the same starting CUD list, and the results are
        // concatenated.
        return microflowObject.GetIncomingSequenceFlows().Count == 0
            ? cuds
            : microflowObject.GetIncomingSequenceFlows()
                .Select(f => CountStepsToCUDActivity(f.Origin, visited, cuds,
                    CalculateStepsFromEndEvent(f.Origin, stepsFromEndEvent), hasFollowingNonCUDsWithinThresholdZone, threshold))
                .Aggregate(new List<CUDActivityAndStepsFromEndEvent>(),
                    (a, b) =>
                    {
                        a.AddRange(b);
                        return a;
                    });
    }

    private bool ShouldSkip(IMicroflowObject microflowObject)
    {
        // These objects do not count as steps, so merges, splits, close-form actions and disabled
        // objects leave the distance unchanged.
        return microflowObject.IsDisabled() || microflowObject is ExclusiveMerge or ExclusiveSplit or ActionActivity { Action: CloseFormAction };
    }

    private int CalculateStepsFromEndEvent(IMicroflowObject microflowObject, int stepsFromEndEvent)
    {
        // Example: the end event is at 0 and its origin is an ExclusiveMerge, which stays at 0. An
        // action activity before the merge then gets 1.
        return ShouldSkip(microflowObject) ? stepsFromEndEvent : stepsFromEndEvent + 1;
    }

    private List<CUDActivityAndStepsFromEndEvent> AddCUD(IEnumerable<CUDActivityAndStepsFromEndEvent> cuds, CUDActivityAndStepsFromEndEvent cud)
    {
        // This builds a new list instead of appending, so the list shared by sibling branches is
        // never changed.
        return cuds.Concat(new[] {cud}).ToList();
    }

    private IEnumerable<CUDActivityAndStepsFromEndEvent> AddCUD(IEnumerable<CUDActivityAndStepsFromEndEvent> cuds,
        IEnumerable<CUDActivityAndStepsFromEndEvent> cuds2)
    {
        return cuds.Concat(cuds2);
    }

    private IEnumerable<CUDActivityAndStepsFromEndEvent> CountStepsToCUDActivityAtLoop(LoopedActivity loop, VisitedObjectsTracker visited,
        IEnumerable<CUDActivityAndStepsFromEndEvent> cuds, int stepsFromEndEvent,
        bool hasFollowingNonCUDsWithinThresholdZone, int threshold)
    {
        // The inner objects with no outgoing flows, annotations excluded, are the last steps of an
        // iteration. The walk inside the loop starts from them.
        IEnumerable<IMicroflowObject> endObjects = loop.Objects
            .Where(o => !(o is Zenranix.Modeler.Microflows.Annotation) && o.GetOutgoingSequenceFlows(false).Count == 0);

        bool loopHasFollowingNonCUDs = true;
        IEnumerable<CUDActivityAndStepsFromEndEvent> atLoop = Enumerable.Empty<CUDActivityAndStepsFromEndEvent>();
        // The flow before the loop is followed only when exactly one incoming flow exists. That
        // walk starts with the flag forced true, so CUDs placed before a loop always count as
        // followed by non-CUD work.
        if (loop.GetIncomingSequenceFlows().Count == 1)
        {
            SequenceFlow incomingFlow = loop.GetIncomingSequenceFlows().Single();
            atLoop = CountStepsToCUDActivity(incomingFlow.Origin, visited, cuds,
                CalculateStepsFromEndEvent(incomingFlow.Origin, stepsFromEndEvent), loopHasFollowingNonCUDs, threshold);
        }

        // Inner end objects start at the loop's own step count and keep the inherited flag. Their
        // results are appended after those found before the loop.
        var insideLoopReversed =
            endObjects
            .Select(o => CountStepsToCUDActivity(o, visited, cuds, stepsFromEndEvent, hasFollowingNonCUDsWithinThresholdZone, threshold))
            .Aggregate(new List<CUDActivityAndStepsFromEndEvent>(),
                (a, b) =>
                {
                    a.AddRange(b);
                    return a;
                });

        return AddCUD(atLoop, insideLoopReversed);
    }
}
