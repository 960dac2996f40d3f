/*
 * Adds a project settings part holding an undo-aware list of JarLocationBase exclusions. The
 * conversion appends an empty part to an existing project's settings and then calls FixIDs. The
 * provider creates a part for a given container.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Settings.JarDeployment;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Settings
{
    [ModelClass("Settings", "JarDeploymentSettings", SdkName = "Settings$JarDeploymentSettings")]
    public sealed class JarDeploymentSettings : ProjectSettingsPart, IJarDeploymentSettings
    {
        private readonly UndoAwareList<JarLocationBase> exclusions;

        public JarDeploymentSettings (IProjectSettings container) : base (container)
        {
            // The list starts empty and is owned by this part.
            exclusions = new UndoAwareList<JarLocationBase>(this);
        }

        /// <summary>
        /// Exposes the UndoAwareList itself, so callers add and remove exclusions on it directly.
        /// There is no setter.
        /// </summary>
        [ModelProperty("Exclusions", RetentionType.Model, SdkName = "exclusions")]
        public IList<JarLocationBase> Exclusions
        {
            get { return exclusions; }
        }
    }
    
    public class JarDeploymentSettingsConversion : OneTimeConversionBase
    {
        public override string Name { get { return "JarDeploymentSettingsConversion"; } }

        public override void Convert (Core.IProject project)
        {
            var settingsPart = new JarDeploymentSettings (project.Settings);
            project.Settings.SettingsParts.Add(settingsPart);
            FixIDs(project.Settings);
        }
    }

    [Utility.Service]
    public class JarDeploymentSettingsPartProvider : IProjectSettingsPartProvider
    {
        public IProjectSettingsPart CreatePart(IProjectSettings container)
        {
            return new JarDeploymentSettings(container);
        }
    }
}
