/*
 * Lists the repository's tags that point at a commit after peeling, and pairs each one with a
 * local branch whose history contains that commit. The branch list is captured once and then
 * searched for each tag. Tags whose commit no local branch reaches are left out of the result.
 * LibGit2Sharp failures come back as an error result through the exception handler.
 */
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Git;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Operations.Svn
{

  [Service]
  internal class GitGetTagsOperation : IGetTagsOperation
  {
    private readonly IGitExceptionHandler gitExceptionHandler;

    public GitGetTagsOperation(IGitExceptionHandler gitExceptionHandler) => this.gitExceptionHandler = gitExceptionHandler;

    public Result<ICollection<RevTag>, VersionControlError> Execute(GetTagsRequest request)
    {
      // A missing project directory is treated as a caller error and thrown, not returned as an
      // error result.
      if (!request.ProjectDirectoryOption.HasValue)
        throw new ArgumentException("This operation expects an open app.");
      try
      {
        using (Repository repository = new Repository(request.ProjectDirectoryOption.Value))
        {
          List<Branch> list = repository.Branches.ToList<Branch>();
          // The PeeledTarget check drops tags that resolve to trees or blobs, so the later cast to
          // Commit holds.
          IEnumerable<Tag> source = repository.Tags.Where<Tag>((Func<Tag, bool>) (t => t.PeeledTarget is Commit));
          List<RevTag> revTagList = new List<RevTag>();
          foreach (Tag tag in source)
          {
            // Each check walks a branch's full commit history, so the cost grows with tags times
            // branches times history length. When several local branches contain the commit, the
            // first in list order is chosen.
            Branch branch = list.FirstOrDefault<Branch>((Func<Branch, bool>) (b => !b.IsRemote && b.Commits.Any<Commit>((Func<Commit, bool>) (c => c.Sha == tag.PeeledTarget.Sha))));
            if (branch != null)
              revTagList.Add(new RevTag(new MdaVersion(((ReferenceWrapper<GitObject>) tag).FriendlyName), (Zenranix.Modeler.VersionControl.Branches.IRevLine) new Zenranix.Modeler.VersionControl.Branches.GitRevLine(((ReferenceWrapper<Commit>) branch).FriendlyName), (ICommitInfo) new GitCommitInfo((Commit) tag.PeeledTarget, (IReadOnlyList<TreeEntryChanges>) new List<TreeEntryChanges>())));
          }
              return NewResult.Ok<ICollection<RevTag>>(revTagList);
        }
      }
      catch (LibGit2SharpException ex)
      {
        return NewResult.Error(this.gitExceptionHandler.HandleException((Exception) ex, "Failed to retrieve tags.", Option.None));
      }
    }

    public (System.Type type, VersionControlSystem system) Signature => (typeof (IGetTagsOperation), VersionControlSystem.Git);
  }
}
