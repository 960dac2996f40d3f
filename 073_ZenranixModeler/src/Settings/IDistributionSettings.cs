/*
 * Settings part that marks a project as distributable, with its version and the version it is
 * based on.
 */
namespace Zenranix.Modeler.Settings
{
    public interface IDistributionSettings : IProjectSettingsPart
    {
        bool IsDistributable { get; set; }
        string Version { get; set; }
        string BasedOnVersion { get; set; }
    }
}
