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
  }
}
