/*
 * Reports the modeler's version and build tag to extensions and checks whether a project version
 * is compatible. The compatibility check itself is left to the modeler version provider.
 */
using Zenranix.Modeler.Extension.Interactive;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Extension.Loader.Apis
{
    internal class VersionProviderApi : IVersionProvider
    {
        private readonly IModelerVersionProvider modelerVersionProvider;

        public VersionProviderApi(IModelerVersionProvider modelerVersionProvider)
        {
            this.modelerVersionProvider = modelerVersionProvider;
        }

        public string ZenranixVersion
        {
            get
            {
                var version = modelerVersionProvider.GetNumericVersion();
                return string.Format("{0}.{1}.{2}", version.Major, version.Minor, version.Build);
            }
        }

        public string BuildTag
        {
            get
            {
                return ModelerVersion.GetBuildNumber();
            }
        }

        public bool IsProjectVersionCompatible(string projectVersion, out string mismatchMessage)
        {
            Zenranix.Modeler.Utility.Validate.StringArgument(projectVersion, nameof(projectVersion));
            // Development versions pass as they are; any other version needs at least three parts,
            // so "4.2" fails with an argument error before the provider is asked.
            Zenranix.Modeler.Utility.Validate.Argument(VersionUtil.IsDevelopmentVersion(projectVersion) || VersionUtil.GetParts(projectVersion).Count >= 3, nameof(projectVersion));

            var validationResult = modelerVersionProvider.CheckProjectVersion(projectVersion);
            // The message is copied from the result whether or not the check succeeded.
            mismatchMessage = validationResult.ErrorMessage;

            return validationResult.Successful;
        }
    }
}
