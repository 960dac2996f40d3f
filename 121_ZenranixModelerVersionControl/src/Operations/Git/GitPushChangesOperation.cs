/*
 * Pushes branches of a Git repository and then refreshes the current branch's status. Execute
 * opens a push analytics scope and runs the push action. If no branch names are given it passes
 * Option.None; otherwise it passes the names as a read-only list. The push result goes to the
 * scope. Execute then reads commit counters from the repository service and passes them to the
 * branch status feature, whether or not the push succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Abstract;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl.Operations.Git;

[Service]
internal class GitPushChangesOperation : IPushChangesOperation
{
    private readonly IGitPushAction gitPushAction;
    private readonly IGitVersionControlAnalyticsScopeFactory analyticScopeFactory;
    private readonly IGitVersionControlSystem system;
    private readonly ICurrentBranchStatusFeature currentBranchStatusFeature;
    private readonly IGitRepositoryService gitRepositoryService;

    public GitPushChangesOperation(
        IGitPushAction gitPushAction,
        IGitVersionControlAnalyticsScopeFactory analyticScopeFactory,
        IGitVersionControlSystem system,
        ICurrentBranchStatusFeature currentBranchStatusFeature,
        IGitRepositoryService gitRepositoryService
    )
    {
        this.system = system;
        this.currentBranchStatusFeature = currentBranchStatusFeature;
        this.gitRepositoryService = gitRepositoryService;
        this.gitPushAction = gitPushAction;
        this.analyticScopeFactory = analyticScopeFactory;
    }

    public Result<Nothing, VersionControlError> Execute(string projectDirectory, params string[] branchNames)
    {
        IVersionControlAnalyticsScope pushOperationScope = analyticScopeFactory.OpenPushOperationScope();
        // No names, as in Execute(dir), becomes None, while Execute(dir, "main", "dev") becomes a
        // two-item read-only list in the given order.
        Option<IReadOnlyList<string>> option = (!branchNames.Any() ? (Option<IReadOnlyList<string>>)Option.None : ((Option<IReadOnlyList<string>>)branchNames.ToList().ReadOnly()));
        Option<IReadOnlyList<string>> option2 = option;
        Result<Nothing, VersionControlError> result = gitPushAction.Execute(projectDirectory, option2);
        // The scope gets the push result before the counter lookup runs, so a later counter
        // failure does not change what the scope records.
        pushOperationScope.Accept(result);
        Result<(int, int), VersionControlError> commitCounters = gitRepositoryService.GetCommitCounters(projectDirectory);
        // A counter lookup error replaces the push result, so a successful push can still come
        // back as an error, and the branch status is then not updated.
        if (!commitCounters.IsOk(out var okValue))
        {
            return NewResult.Error(commitCounters.ErrorValue);
        }

        // The counter pair is handed on exactly as the repository service returned it; its two
        // ints are not read here.
        currentBranchStatusFeature.UpdateWith(okValue);

        // Once the counters are stored, the caller gets the push action's own result, Ok or error.
        return result;
    }

    public (Type, IVersionControlSystem) Signature => (typeof(IPushChangesOperation), system);
}
