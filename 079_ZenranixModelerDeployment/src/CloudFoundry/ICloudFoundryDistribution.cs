using System.ComponentModel;

namespace Zenranix.Modeler.Deployment.CloudFoundry
{
    /// <summary>
    /// The approach to the CF distribution is as follows:
    /// There's a set of command line options to distinguish the differences in behavior between the distributions.
    /// The specified option determines which distribution is used.
    /// </summary>
    internal interface ICloudFoundryDistribution
    {
        CloudFoundryDistributionEnum GetDistribution();
        string GetDistributionName();
    }

    /// <summary>
    /// Description captions supply the display names returned by GetDistributionName, so renaming
    /// them changes user-visible text.
    /// </summary>
    internal enum CloudFoundryDistributionEnum
    {
        [Description("Cloud Foundry")] CloudFoundry,
        [Description("HP Helion")] Helion,
        [Description("Pivotal")] Pivotal
    }
}
