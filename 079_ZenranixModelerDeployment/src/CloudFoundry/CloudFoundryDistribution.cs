/*
 * Picks the active Cloud Foundry distribution from the parsed command-line options and gives its
 * display caption, with GetDistributionName building on GetDistribution.
 */
using System;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Deployment.CloudFoundry
{
    [Service]
    internal class CloudFoundryDistribution : ICloudFoundryDistribution
    {
        private readonly IOptionProvider optionProvider;

        #region Construct

        public CloudFoundryDistribution([NotNull] IOptionProvider optionProvider)
        {
            if (optionProvider == null) throw new ArgumentNullException("optionProvider");

            this.optionProvider = optionProvider;
        }

        #endregion

        #region ICloudFoundryDistribution

        public CloudFoundryDistributionEnum GetDistribution()
        {
            // Flags are checked in a fixed order and the first one present wins, so passing both
            // enable-helion and enable-pivotal yields Helion.
            if (this.optionProvider.Options.IsOptionSpecified<EnableCFOption>()) return CloudFoundryDistributionEnum.CloudFoundry;
            if (this.optionProvider.Options.IsOptionSpecified<EnableHelionOption>()) return CloudFoundryDistributionEnum.Helion;
            if (this.optionProvider.Options.IsOptionSpecified<EnablePivotalOption>()) return CloudFoundryDistributionEnum.Pivotal;

            // Reached when none of the three flags is set, so GetDistributionName throws in that
            // case too.
            throw new InvalidOperationException("No Cloud Foundry option specified.");
        }

        public string GetDistributionName()
        {
            return EnumUtil.GetCaption(this.GetDistribution());
        }

        #endregion
    }
}
