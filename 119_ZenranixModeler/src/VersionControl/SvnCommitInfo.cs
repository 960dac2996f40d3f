/*
 * Turns one SharpSvn log entry into an ICommitInfo. It holds the revision number, author, local
 * commit time, message, metadata read from a JSON revision property, a silent-conversion flag and
 * the files the commit changed. The parameterless constructor sets defaults first, and the
 * log-entry constructor overwrites them from the entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.VersionControl.Status;
using Newtonsoft.Json;
using SharpSvn;
using Zenranix.Modeler.VersionControl.Api.RevisionMetadata;
using Zenranix.Modeler.VersionControl.Api.Status;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
	/// <summary>
	/// this classes wraps the information in an SVN commit (i.e. a log message).
	/// </summary>
	public class SvnCommitInfo : ICommitInfo
	{
		/// <summary>
		/// Defaults are revision -1, empty author and message, the current local time, placeholder
		/// metadata, no changed files and no silent conversion. Any value the log entry lacks keeps
		/// its default here.
		/// </summary>
		public SvnCommitInfo()
		{
			this.Revision = Revision.Num(-1);
			this.Author = "";
			this.Time = DateTime.Now;
			this.UserMessage = "";
			this.Metadata = EMPTY_METADATA;
			this.ChangesOnDisk = Enumerable.Empty<RevFileStatusItem>();
			this.SilentConvert = false;
		}
		
		public SvnCommitInfo(SvnLogEventArgs logItem): this()
		{
			Validate.ArgumentNotNull(logItem, "logItem");

			this.Revision = Revision.Num(logItem.Revision);
			this.Author = logItem.Author;
			// The log time is marked as UTC and then converted to local time, so Time is always
			// local.
			this.Time = DateTime.SpecifyKind(logItem.Time, DateTimeKind.Utc).ToLocalTime();
			this.UserMessage = logItem.LogMessage;
			if (logItem.RevisionProperties.Contains("mx:metadata"))
			{
				var metadataJson = logItem.RevisionProperties["mx:metadata"].StringValue;
				var metadata = RevisionMetadata.FromJson(metadataJson);
				// When FromJson returns null, the shared placeholder metadata is used instead.
				this.Metadata = metadata ?? EMPTY_METADATA;
			}

			if (logItem.RevisionProperties.Contains("mx:needs-silent-conversion"))
			{
				bool parsedValue;
				// TryParse accepts "true" or "false" in any letter case. Any other text leaves the
				// flag false.
				bool.TryParse(logItem.RevisionProperties["mx:needs-silent-conversion"].StringValue, out parsedValue);
				this.SilentConvert = parsedValue;
			}

			// Only file entries are kept, and paths ending in .mpr are dropped. Each remaining
			// action is mapped through GetStatus, and ToList builds the list once so later reads
			// do not re-run the query.
			this.ChangesOnDisk =
				logItem.ChangedPaths.Where(changeItem => changeItem.NodeKind == SvnNodeKind.File)
					.Where(changeItem => !changeItem.Path.EndsWith(".mpr"))
					.Select(changeItem => new RevFileStatusItem(GetStatus(changeItem.Action), changeItem.Path))
					.ToList();
		}

		/// <summary>
		/// Maps an SVN change action to a project status (the names of the version-control API's
		/// ProjectStatusKind). Replace and Modify both count as Modified; unknown actions
		/// count as Normal.
		/// </summary>
		private static ProjectStatusKind GetStatus(SvnChangeAction action)
		{
			switch (action)
			{
				case SvnChangeAction.Add:
					return ProjectStatusKind.Added;
				case SvnChangeAction.Delete:
					return ProjectStatusKind.Deleted;
				case SvnChangeAction.Replace:
				case SvnChangeAction.Modify:
					return ProjectStatusKind.Modified;
				default:
					return ProjectStatusKind.Normal;
			}
		}

		/// <summary>
		/// One shared placeholder labelled "(unknown)", used whenever a commit carries no readable
		/// metadata.
		/// </summary>
		private static readonly RevisionMetadata EMPTY_METADATA = new RevisionMetadata("(unknown)");

		public Revision Revision { get; }
		public IList<Revision> ParentsRevisions { get; } = new List<Revision>(); // the SVN log holds no parent links
		public string Author { get; }
		public DateTime Time { get; }
		public bool SilentConvert { get; }
		public string UserMessage { get; }
		public IEnumerable<RevFileStatusItem> ChangesOnDisk { get; }
		public IRevisionMetadata Metadata { get; }
		public bool VersionChanged { get; set; } // not known after retrieving commit info
		public override string ToString() => this.Revision.ToString();
	}
}
