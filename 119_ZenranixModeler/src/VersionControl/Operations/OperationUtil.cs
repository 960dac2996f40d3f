/*
 * Converts SharpSvn status events into the program's Change records, translating the SVN node kind
 * and status enums into ChangeKind and ChangeStatus. The public extension method builds one Change
 * per event and uses the two private switch helpers for the enum fields. Any enum value not listed
 * in a switch throws ArgumentOutOfRangeException, which aborts the whole conversion.
 */
using Zenranix.Modeler.VersionControl;
using SharpSvn;
using System;
using System.Collections.Generic;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Operations
{

  internal static class OperationUtil
  {
    /// <summary>
    /// Enumerates the input once into a new list and keeps event order, so an empty sequence yields
    /// an empty list. Content status and property status both go through the same status mapping.
    /// </summary>
    public static ICollection<Change> MapSvnStatusEventToChange(this IEnumerable<SvnStatusEventArgs> statuses)
    {
      List<Change> changeList = new List<Change>();
      foreach (SvnStatusEventArgs status in statuses)
        changeList.Add(new Change(status.Path, status.FullPath, status.Conflicted, status.IsRemoteUpdated, status.RemoteUpdateRevision, status.Wedged, OperationUtil.GetVersionControlNodeKind(status.NodeKind), OperationUtil.GetVersionControlStatus(status.LocalContentStatus), OperationUtil.GetVersionControlStatus(status.LocalPropertyStatus), status.Revision));
      return changeList;
    }

    private static ChangeStatus GetVersionControlStatus(SvnStatus svnStatus)
    {
      switch (svnStatus)
      {
        case SvnStatus.NotVersioned:
          return ChangeStatus.NotVersioned;
        case SvnStatus.Normal:
          return ChangeStatus.Normal;
        case SvnStatus.External:
          return ChangeStatus.External;
        case SvnStatus.Deleted:
          return ChangeStatus.Deleted;
        case SvnStatus.Replaced:
          return ChangeStatus.Replaced;
        case SvnStatus.Conflicted:
          return ChangeStatus.Conflicted;
        case SvnStatus.Obstructed:
          return ChangeStatus.Obstructed;
        case SvnStatus.Ignored:
          return ChangeStatus.Ignored;
        case SvnStatus.Missing:
          return ChangeStatus.Missing;
        case SvnStatus.Incomplete:
          return ChangeStatus.Incomplete;
        // Zero and None stay distinct statuses rather than being folded together.
        case SvnStatus.Zero:
          return ChangeStatus.Zero;
        case SvnStatus.Modified:
          return ChangeStatus.Modified;
        case SvnStatus.Merged:
          return ChangeStatus.Merged;
        case SvnStatus.Added:
          return ChangeStatus.Added;
        case SvnStatus.None:
          return ChangeStatus.None;
        default:
          throw new ArgumentOutOfRangeException(nameof (svnStatus), svnStatus, null);
      }
    }

    private static ChangeKind GetVersionControlNodeKind(SvnNodeKind svnNodeKind)
    {
      switch (svnNodeKind)
      {
        case SvnNodeKind.Directory:
          return ChangeKind.Directory;
        case SvnNodeKind.File:
          return ChangeKind.File;
        case SvnNodeKind.None:
          return ChangeKind.None;
        // Unknown is the only case whose target name differs, and it becomes ChangeKind.Other.
        case SvnNodeKind.Unknown:
          return ChangeKind.Other;
        default:
          throw new ArgumentOutOfRangeException(nameof (svnNodeKind), svnNodeKind, null);
      }
    }
  }
}
