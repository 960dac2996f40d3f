/*
 * Adds a project settings part holding whether the project is distributable, its version, and the
 * version it is based on. Each value sits in an UndoAware wrapper owned by the part, and the
 * properties only read and write through it. DistributionSettingsConversion appends a part with
 * default values to an existing project's settings and then calls FixIDs.
 * DistributionSettingsPartProvider creates a part for a given settings container.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
    [ModelClass("Settings", "DistributionSettings", SdkName = "Settings$DistributionSettings")]
    public sealed class DistributionSettings : ProjectSettingsPart, IDistributionSettings
    {
        /// <summary>
        /// Defaults used whenever a part is created, by the provider or by the conversion: not
        /// distributable, with empty version strings.
        /// </summary>
        public const bool DEFAULT_IS_DISTRIBUTABLE = false;
        public const string DEFAULT_VERSION = "";
        public const string DEFAULT_BASED_ON_VERSION = "";

        private readonly UndoAware<bool> _isDistributable;
        private readonly UndoAware<string> _version;
        private readonly UndoAware<string> _basedOnVersion;

        public DistributionSettings (IProjectSettings container) : base (container)
        {
            _isDistributable = new UndoAware<bool>(this, DEFAULT_IS_DISTRIBUTABLE);
            _version = new UndoAware<string>(this, DEFAULT_VERSION);
            _basedOnVersion = new UndoAware<string>(this, DEFAULT_BASED_ON_VERSION);
        }

        [ModelProperty("IsDistributable", RetentionType.Model, SdkName = "isDistributable")]
        public bool IsDistributable {
            get { return _isDistributable.Value; }
            set { _isDistributable.Value = value; }
        }

        [ModelProperty("Version", RetentionType.Model, SdkName = "version")]
        public string Version {
            get { return _version.Value; }
            set { _version.Value = value; }
        }

        [ModelProperty("BasedOnVersion", RetentionType.Model, SdkName = "basedOnVersion")]
        public string BasedOnVersion {
            get { return _basedOnVersion.Value; }
            set { _basedOnVersion.Value = value; }
        }
    }
    
    public class DistributionSettingsConversion : OneTimeConversionBase
    {
        public override string Name { get { return "DistributionSettingsConversion"; } }

        /// <summary>
        /// FixIDs runs after the add, so it is given the settings with the new part already in
        /// SettingsParts.
        /// </summary>
        public override void Convert (Core.IProject project)
        {
            var settingsPart = new DistributionSettings (project.Settings);
            project.Settings.SettingsParts.Add(settingsPart);
            FixIDs(project.Settings);
        }
    }

    [Utility.Service]
    public class DistributionSettingsPartProvider : IProjectSettingsPartProvider
    {
        public IProjectSettingsPart CreatePart(IProjectSettings container)
        {
            return new DistributionSettings(container);
        }
    }
}
