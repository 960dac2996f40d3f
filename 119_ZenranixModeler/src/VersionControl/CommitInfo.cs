/*
 * Builds an immutable summary of one Subversion log entry: revision, author, local time, message,
 * metadata and changed files. The log-entry constructor first chains to the parameterless one, so
 * any revision property that is missing keeps its placeholder. Custom revision properties supply
 * JSON metadata and a silent-conversion flag. Changed paths become file status items through
 * GetStatus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;
using SharpSvn;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.VersionControl
{
    public class CommitInfo : ICommitInfo
    {
        /// <summary>
        /// Shared placeholder used when no metadata property exists or its JSON parses to null.
        /// </summary>
        private static readonly RevisionMetadata EMPTY_METADATA = new RevisionMetadata("(unknown)");

        public long Revision { get; }
        public string Author { get; }
        public DateTime Time { get; }
        public bool SilentConvert { get; }
        public string UserMessage { get; }
        public RevisionMetadata Metadata { get; }
        public IEnumerable<RevFileStatusItem> ChangesOnDisk { get; }

        public bool VersionChanged { get; set; }

        /// <summary>
        /// Placeholders: revision -1, empty strings, no changes and the current local time.
        /// </summary>
        public CommitInfo()
        {
            Revision = -1;
            Author = "";
            Time = DateTime.Now;
            UserMessage = "";
            Metadata = EMPTY_METADATA;
            ChangesOnDisk = Enumerable.Empty<RevFileStatusItem>();
            SilentConvert = false;
        }

        public CommitInfo(SvnLogEventArgs logItem) : this()
        {
            Validate.ArgumentNotNull(logItem, "logItem");

            Revision = logItem.Revision;
            Author = logItem.Author;
            // The log time is marked as UTC before ToLocalTime, so it is shifted by the machine's
            // offset instead of being taken as already local.
            Time = DateTime.SpecifyKind(logItem.Time, DateTimeKind.Utc).ToLocalTime();
            UserMessage = logItem.LogMessage;
            if (logItem.RevisionProperties.Contains("mx:metadata"))
            {
                RevisionMetadata metadata = RevisionMetadata.FromJson(logItem.RevisionProperties["mx:metadata"].StringValue);
                Metadata = metadata ?? EMPTY_METADATA;
            }
            if (logItem.RevisionProperties.Contains("mx:needs-silent-conversion"))
            {
                // TryParse ignores case for "true" or "false"; any other text leaves silent false
                // rather than throwing.
                Boolean.TryParse(logItem.RevisionProperties["mx:needs-silent-conversion"].StringValue, out var silent);
                SilentConvert = silent;
            }
            // Directories and paths ending in ".mpr" are dropped. For example, an added
            // "/trunk/a.txt" becomes CreatedInRepository, while a modified "app.mpr" is left out.
            ChangesOnDisk =
                (
                    from changeItem in logItem.ChangedPaths.Where(changeItem => changeItem.NodeKind == SvnNodeKind.File)
                    where !changeItem.Path.EndsWith(".mpr")
                    select new RevFileStatusItem(GetStatus(changeItem.Action), changeItem.Path)
                ).ToList();
        }
        
        private static Api.Status.ProjectStatusKind GetStatus(SvnChangeAction action)
        {
            switch (action)
            {
                case SvnChangeAction.Add:
                    return Api.Status.ProjectStatusKind.CreatedInRepository;
                case SvnChangeAction.Delete:
                    return Api.Status.ProjectStatusKind.DeletedInRepository;
                case SvnChangeAction.Modify:
                case SvnChangeAction.Replace:
                    return Api.Status.ProjectStatusKind.ModifiedInRepository;
                // Any other action, such as None, is reported as UpToDate.
                default:
                    return Api.Status.ProjectStatusKind.UpToDate;
            }
        }

        public override string ToString()
        {
          return Revision.ToString();
        }
    }

}
