namespace Zenranix.Modeler.VersionControl.Git.Settings
{
    /// <summary>
    /// The settings updater that registers the Studio Pro merge drivers for .mpr and .mxunit files
    /// in a repository's git configuration.
    /// </summary>
    internal interface IGitMergeDriverSettingsUpdater
    {
    }
}
