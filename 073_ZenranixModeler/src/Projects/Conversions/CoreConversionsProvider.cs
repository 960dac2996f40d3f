/*
 * Supplies the built-in one-time project conversions to the registry, in the order they are
 * listed. The registry sorts providers by Weight and concatenates their lists. With Weight 1,
 * these conversions come before those of any provider with a higher weight, and ProjectConversion
 * applies them in array order.
 */
using Zenranix.Modeler.Conversions;
using Zenranix.Modeler.Projects.Modules;
using Zenranix.Modeler.Projects.ModuleSettingsConversions;
using Zenranix.Modeler.Projects.Security.Conversions;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using Zenranix.Modeler.Settings.Conversions;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Projects.Conversions
{
    [Service]
    internal class CoreConversionsProvider : IOneTimeConversionProvider
    {
        private readonly IFileSystem fileSystem;
        private readonly ILogManager logManager;

        public CoreConversionsProvider(IFileSystem fileSystem, ILogManager logManager)
        {
            this.fileSystem = fileSystem;
            this.logManager = logManager;
        }
        
        /// <summary>
        /// Expression-bodied, so every read builds a new array of new conversion instances; only
        /// the Java version conversion needs the injected file system and log manager.
        /// </summary>
        public IEnumerable<IOneTimeConversion> Conversions =>
            new OneTimeConversionBase[]
            {
                new DeduplicateTextTranslationConversion(),
                new DisableStrictPageUrlCheckingConversion(),
                new IntroduceModuleSettingsConversion(),
                new JarDeploymentSettingsConversion(),
                new MxImageFormatConversion(),
                new DistributionSettingsConversion(),
                new ConvertRemoteEntityRemoteIds(),
                new JavaVersionFileConversion(this.fileSystem, this.logManager),
                new SharedConfigurationValueConversion(),
                new AppStorePackageIdToString(),
            };

        public int Weight => 1;
    }
}
