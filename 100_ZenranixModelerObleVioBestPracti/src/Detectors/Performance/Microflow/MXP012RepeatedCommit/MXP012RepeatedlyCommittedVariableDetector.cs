/*
 * Flags microflows in which the same variable is committed more than once along a path from the
 * start event. Microflows are first screened for any enabled committing activity. Each remaining
 * microflow is walked depth first from its start, carrying the set of commits seen upstream, and a
 * commit that repeats one of those adds both to a per-microflow result set. Loops are handled so
 * that commits inside a loop body count as upstream for the flow after the loop. Results are
 * grouped by microflow and variable, and each group of two or more becomes one recommendation.
 */
namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.Microflow.MXP012RepeatedCommit;

using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Analytics;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using BestPracticeBotDocCategoryToUrl = Detectors.Utils.BestPracticeBotDocCategoryToUrl;
using VisitedObjectsTracker = Detectors.Utils.VisitedObjectsTracker;

[Service]
public class MXP012RepeatedlyCommittedVariableDetector : SingleBestPracticeDetectorBase {

    protected override BestPractice BestPractice { get; } = new BestPractice(
        BestPracticeCategory.Performance,
        MXP012,
        "Microflow with a repeatedly committed variable",
        BestPracticeBotDocCategoryToUrl.Mxp012,
        BestPracticeBotCodeGroup.Microflow
    );

    private const string MXP012 = "MXP012";
    private const string L2_POTENTIAL_IMPACT = "This may affect the performance of your app due to longer running transactions.";
    private const string L2_HOW_TO_FIX = "Refactor the microflow so that the variable is only committed once in the flow.";

    private string ShortDescription(string microflowName, string variableName) =>
        $"The microflow '{microflowName}' has a repeatedly committed variable '{variableName}'";

    private string L2Identified(string microflowName, string variableName) => 
        $"{MXP012}: The microflow '{microflowName}' has a repeatedly committed variable '{variableName}' which may result in long-running transactions.";

    protected override IEnumerable<BestPracticeBotRecommendation> DetectRecommendations(BestPracticeBotContext context) {
        var microflows = context.ModuleProvider.GetModules()
            .SelectMany(m => m.GetDocuments<Microflow>(false))
            .Where(m => !context.Progress.IsInspectionCancelled && HasCommittingActivities(m.ObjectCollection));
        var repeatedCommits = new List<CommittingActivityAndVariable>();
        microflows.ForEach(m => {
            // Cancellation is checked again per microflow, so it also stops the path walks and not
            // just the screening step.
            if (!context.Progress.IsInspectionCancelled) {
                repeatedCommits.AddRange(GetRepeatedCommittingActivities(m));
            }
        });
        return repeatedCommits.GroupBy(commiting => commiting.microflowObject.GetMicroflow())
            .SelectMany(g => g
                .GroupBy(gc => gc.variable)
                .Where(committings => committings.Count() > 1)
                .Select(committings => {
                    var firstCommit = committings.First();
                    var builder = CreateRecommendationBuilder(firstCommit);
                    // The first commit is the cause location and every later one is a usage
                    // location, so two commits give one cause and one usage.
                    var itemsWithA = committings.Skip(1);
                    return builder.WithUsageLocations(itemsWithA.Select(oc => oc.microflowObject)).Build();
                }));
    }

    private BestPracticeBotRecommendation.BestPracticeBotRecommendationBuilder CreateRecommendationBuilder(CommittingActivityAndVariable committing) {
        var microflowName = committing.microflowObject.GetDocument().ToString();
        return BestPracticeBotRecommendation.CreateBuilder()
            .WithBestPractice(BestPractice)
            .WithShortDescriptionForL1(ShortDescription(microflowName, committing.variable.Name))
            .WithL2Identified(L2Identified(microflowName, committing.variable.Name))
            .WithL2HowToFix(L2_HOW_TO_FIX)
            .WithL2PotentialImpact(L2_POTENTIAL_IMPACT)
            .WithCauseLocation(RecommendationAnalyticsCauseLocation.ForMicroflowObject(committing.microflowObject));
    }

    private bool HasCommittingActivities(IMicroflowObjectCollection objects) {
        // Disabled objects are ignored. A loop is not tested as an activity itself; instead its
        // own object collection is searched.
        return objects.Objects.Where(o => !o.IsDisabled())
            .Any(o => o is not LoopedActivity activity
                ? IsCommittingActivity(o)
                : HasCommittingActivities(activity.ObjectCollection));
    }

    private bool IsCommittingActivity(IMicroflowObject microflowObject) =>
        GetCommittingActivity(microflowObject).HasValue;

    private Option<CommittingActivityAndVariable> GetCommittingActivity(IMicroflowObject microflowObject) {
        return CommittingActivityAndVariable.From(microflowObject);
    }

    private IEnumerable<CommittingActivityAndVariable> GetRepeatedCommittingActivities(Microflow microflow) {
        // Single throws unless the microflow has exactly one enabled start event.
        var start = microflow.ObjectCollection.Objects.Where(o => !o.IsDisabled() && o is StartEvent).Single();
        var visited = new VisitedObjectsTracker();
        var commitings = new HashSet<CommittingActivityAndVariable>();
        PathHasRepeatedCommittingActivities(start, visited, commitings);
        return commitings;
    }

    private void PathHasRepeatedCommittingActivities(IMicroflowObject microflowObject, VisitedObjectsTracker visited, HashSet<CommittingActivityAndVariable> repeatedCommittings) {
        FindRepeatedCommittingActivities(microflowObject, visited, new HashSet<CommittingActivityAndVariable>(), repeatedCommittings);
    }

    private void FindRepeatedCommittingActivities(IMicroflowObject microflowObject, VisitedObjectsTracker visited, IEnumerable<CommittingActivityAndVariable> upstreamCommittings, HashSet<CommittingActivityAndVariable> repeatedCommittings) {
        // An object that the shared tracker reports as visited, or a disabled object, ends the
        // walk along this branch.
        if (visited.WasVisited(microflowObject) || microflowObject.IsDisabled()) {
            return;
        }

        if (microflowObject is LoopedActivity loop) {
            // The loop is handled before the object's own commit check. When the loop body
            // commits, its handler also walks the flow after the loop with the body's commits
            // added, so that flow is reached first with the larger upstream set.
            FindRepeatedCommittingsActivitiesAtLoop(loop, visited, upstreamCommittings, repeatedCommittings);
        }

        var committing = GetCommittingActivity(microflowObject);
        if (committing.HasValue) {
            //will return empty if no repeated ones
            var repeatedUpstream = upstreamCommittings.Where(c => c.IsRepeating(committing.Value)).ToList();
            // Each repetition adds both the earlier commit it matches and the current one.
            repeatedCommittings.AddRange(repeatedUpstream);
            if (repeatedUpstream.Count > 0) {
                repeatedCommittings.Add(committing.Value);
            }
            //FindRepeatedCommittingActivities upstream from here on
            upstreamCommittings = AddCommitting(upstreamCommittings, committing.Value);
        }

        // Every outgoing flow gets the same upstream set, so each branch after a split sees
        // commits made before the split but not those made in a sibling branch.
        microflowObject.GetOutgoingSequenceFlows().ForEach(f => {
            FindRepeatedCommittingActivities(f.Destination, visited, upstreamCommittings, repeatedCommittings);
        });
    }

    private IEnumerable<CommittingActivityAndVariable> AddCommitting(IEnumerable<CommittingActivityAndVariable> committings,
        IEnumerable<CommittingActivityAndVariable> committings2) {
        // Builds the union of both collections in a new set and leaves both inputs unchanged.
        var res = new HashSet<CommittingActivityAndVariable>(committings);
        res.AddRange(committings2);
        return res;
    }

    private IEnumerable<CommittingActivityAndVariable> AddCommitting(IEnumerable<CommittingActivityAndVariable> committings,
        CommittingActivityAndVariable committing) {
        // A new commit goes into a fresh set rather than the input, because the input may be an
        // upstream set that sibling branches still use. If the commit is already present, the same
        // instance is returned.
        if (!committings.Contains(committing)) {
            var newAndOld = new HashSet<CommittingActivityAndVariable>(committings.Concat(new[] { committing }));
            return newAndOld;
        }

        return committings;
    }

    private void FindRepeatedCommittingsActivitiesAtLoop(LoopedActivity loop, VisitedObjectsTracker visited, IEnumerable<CommittingActivityAndVariable> upstreamCommittings, HashSet<CommittingActivityAndVariable> repeatedCommittings) {
        // An empty loop, or one whose body has no commits, returns here, and the caller then walks
        // the flow after the loop with the unchanged upstream set.
        if (loop.IsLogicallyEmpty()) {
            return;
        }
        var startObj = loop.GetStartingObject();

        // This scan uses a fresh tracker, so it does not touch the shared tracker used by the walk
        // below.
        var committings = FindAnyCommittingActivities(startObj, new VisitedObjectsTracker());
        if (committings.Count() == 0) {
            return;
        }

        // The body is walked once with only the upstream commits, so a variable that is committed
        // once inside the loop and not before it is not flagged by the loop alone.
        FindRepeatedCommittingActivities(startObj, visited, upstreamCommittings, repeatedCommittings);
        // Body commits count as upstream for the flow after the loop: a body commit of v followed
        // by a commit of v after the loop is reported.
        var replayCommitings = AddCommitting(committings, upstreamCommittings);
        if (loop.GetOutgoingSequenceFlows().Any()) {
            // Single throws if the loop has more than one outgoing flow.
            FindRepeatedCommittingActivities(loop.GetOutgoingSequenceFlows().Single().Destination, visited, replayCommitings, repeatedCommittings);
        }
    }

    private IEnumerable<CommittingActivityAndVariable> FindAnyCommittingActivities(IMicroflowObject microflowObject, VisitedObjectsTracker visitedObjectsTracker) {
        // Collects every commit reachable from this object through outgoing flows and nested loop
        // bodies. Objects that the tracker reports as visited add nothing.
        if (visitedObjectsTracker.WasVisited(microflowObject)) {
            return Enumerable.Empty<CommittingActivityAndVariable>();
        }

        var commit = GetCommittingActivity(microflowObject);
        var committings = new HashSet<CommittingActivityAndVariable>();
        if (commit.HasValue) {
            committings.Add(commit.Value);
        }

        var committingInPath =
            microflowObject.GetOutgoingSequenceFlows().SelectMany(f => FindAnyCommittingActivities(f.Destination, visitedObjectsTracker));


        // A nested, non-empty loop also adds the commits found in its body.
        if (microflowObject is LoopedActivity loop && !loop.IsLogicallyEmpty()) {
            var committingInLoop = FindAnyCommittingActivities(loop.GetStartingObject(), visitedObjectsTracker);
            committings.AddRange(committingInLoop);
        }

        committings.AddRange(committingInPath);

        return committings;
    }
}
