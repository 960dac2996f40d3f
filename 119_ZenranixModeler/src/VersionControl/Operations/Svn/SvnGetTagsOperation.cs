/*
 * Lists version tags of a remote SVN repository by reading the log under its "tags/" folder and
 * keeping only commits shaped like a tag copy: one changed directory, copied from the main line or
 * a branch, whose name is a parsable version. Each kept commit becomes a RevTag with that version,
 * the source line and the commit info. Log retrieval errors become a VersionControlError, while
 * commits that fail a check are skipped without error.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;
using SharpSvn;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Operations.Svn
{
    [Utility.Service]
    internal class SvnGetTagsOperation : IGetTagsOperation
    {
        private readonly ISvnClientFactory svnClientFactory;
        private readonly ISvnExceptionHandler svnExceptionHandler;

        public (Type Interface, VersionControlSystem VersionControlSystem) Signature => (typeof(IGetTagsOperation), VersionControlSystem.Svn);

        public SvnGetTagsOperation(ISvnClientFactory svnClientFactory, ISvnExceptionHandler svnExceptionHandler)
        {
            this.svnClientFactory = svnClientFactory;
            this.svnExceptionHandler = svnExceptionHandler;
        }

        public Result<ICollection<RevTag>, VersionControlError> Execute(GetTagsRequest request)
        {
            var repositoryUrl = request.Repository.RemoteUri;
            var tags = new List<RevTag>();
            var tagLocationUri = new Uri(repositoryUrl, "tags/");

            var logItems = new List<SvnLogEventArgs>();
            try
            {
                // Reading from Head down to revision zero yields tags newest first, and the
                // retrieved changed paths feed the filter below.
                var logArgs = new SvnLogArgs
                {
                    Start = SvnRevision.Head,
                    End = SvnRevision.Zero,
                    RetrieveProperties = { "mx:metadata" },
                    RetrieveChangedPaths = true,
                    StrictNodeHistory = false
                };

                using var client = svnClientFactory.CreateClientFromUri(repositoryUrl);

                client.LogNative(tagLocationUri, logArgs,
                    (_, e) =>
                    {
                        // Detach keeps each args object usable after the callback returns, because
                        // the items are only read after LogNative has completed.
                        e.Detach();
                        logItems.Add(e);
                    });
            }
            catch (SvnException ex)
            {
                return NewResult.Error(
                    svnExceptionHandler.ConvertToVersionControlError(ex, "An error occurred while retrieving the tagged versions."));
            }

            foreach (var logEventArgs in logItems)
            {
                // A tag commit copies exactly one directory, so commits with zero or several
                // changed paths are skipped.
                if (logEventArgs.ChangedPaths.Count != 1)
                {
                    continue;
                }

                var changeItem = logEventArgs.ChangedPaths[0];
                // The length check keeps Substring(6) in range; a path of exactly six characters
                // gives an empty string that then fails version parsing.
                if (changeItem.NodeKind != SvnNodeKind.Directory ||
                    string.IsNullOrEmpty(changeItem.CopyFromPath) ||
                    string.IsNullOrEmpty(changeItem.Path) ||
                    changeItem.Path.Length < 6)
                {
                    continue;
                }

                var copyPathUri = new Uri(changeItem.CopyFromPath, UriKind.Relative);

                IRevLine revLine;
                try
                {
                    revLine = SvnBranchFactory.Create(copyPathUri);
                    // Copies from any other kind of line, or source paths the factory rejects with
                    // ArgumentException, are not counted as tags.
                    if (!(revLine is SvnMainLine) && !(revLine is BranchRevLine))
                        continue;
                }
                catch (ArgumentException)
                {
                    continue;
                }

                // path is "/tags/<version>"
                var tagString = changeItem.Path.Substring(6);
                // Version.TryParse needs at least major.minor: "/tags/1.2.3" yields "1.2.3", while
                // "/tags/1" or "/tags/release" is dropped.
                if (!Version.TryParse(tagString, out _))
                {
                    continue;
                }

                tags.Add(new RevTag(new MdaVersion(tagString), revLine, new SvnCommitInfo(logEventArgs)));
            }

            return NewResult.Ok<ICollection<RevTag>>(tags);
        }
    }
}
