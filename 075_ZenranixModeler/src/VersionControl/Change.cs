/*
 * Immutable status record for one path in a working copy: its kind, content and property statuses,
 * conflict and lock flags, and revision numbers. FileChange.FromChange reduces it to added and
 * deleted flags.
 */
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.VersionControl
{
  public enum ChangeKind
  {
    None,
    File,
    Directory,
    Other
  }

  /// <summary>
  /// Zero is declared first, so it is the default value of an uninitialized ChangeStatus and is
  /// distinct from None.
  /// </summary>
  public enum ChangeStatus
  {
    Zero,
    None,
    NotVersioned,
    Normal,
    Added,
    Missing,
    Deleted,
    Replaced,
    Modified,
    Merged,
    Conflicted,
    Ignored,
    Obstructed,
    External,
    Incomplete
  }

  /// <summary>
  /// Only stores its constructor arguments. Path and FullPath are kept separately, and nothing
  /// checks that they agree.
  /// </summary>
  public class Change
  {
    public Change (
      string path, 
      string fullPath,
      bool conflicted,
      bool isRemoteUpdated,
      long remoteUpdateRevision,
      bool isWorkingCopyLocked,
      ChangeKind changeKind,
      ChangeStatus localContentStatus, 
      ChangeStatus localPropertyStatus,
      long revision
    )
    {
      Path = path;
      FullPath = fullPath;
      Conflicted = conflicted;
      IsRemoteUpdated = isRemoteUpdated;
      RemoteUpdateRevision = remoteUpdateRevision;
      IsWorkingCopyLocked = isWorkingCopyLocked;
      ChangeKind = changeKind;
      LocalContentStatus = localContentStatus;
      LocalPropertyStatus = localPropertyStatus;
      Revision = revision;
    }

    public string Path { get; }

    public string FullPath { get; }

    public bool Conflicted { get; }

    public bool IsRemoteUpdated { get; }

    public long RemoteUpdateRevision { get; }

    public bool IsWorkingCopyLocked { get; }

    public ChangeKind ChangeKind { get; }

    public ChangeStatus LocalContentStatus { get; }

    public ChangeStatus LocalPropertyStatus { get; }

    public long Revision { get; }
  }
}
