namespace Zenranix.Modeler.VersionControl
{
  /// <summary>
  /// Where a version control operation was started from.
  /// </summary>
  public enum RevOperationSource
  {
    System,
    Menu,
    ChangesDock,
    LegacyChangesDock,
    ProjectExplorer,
    // the names the other entry points pass
    SourceMenu,
    MenuCommand,
    ShortCut,
    Impact,
    StatusList,
    StatusWindow,
    ManualConflictResolver,
    Studio,
    User,
    Unknown,
    Invalid,
  }
}
