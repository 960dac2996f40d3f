/*
 * Keeps private values attached to constants when the constants are renamed. Init subscribes to
 * the project manager's rename event. For each renamed pair that is a constant on both sides, the
 * value stored under the old name is moved to the new name in every configuration of the open
 * project.
 */
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;
using Zenranix.Common.Util;

namespace Zenranix.Modeler.Settings
{
    [Service]
    class PrivateValueRenamer : PluginBase<PrivateValueRenamer>
    {
        private readonly IProjectManager projectManager;
        private readonly ISecretManager secretManager;

        public PrivateValueRenamer(IProjectManager projectManager, ISecretManager secretManager)
        {
            this.projectManager = projectManager;
            this.secretManager = secretManager;
        }

        public override void Init()
        {
            projectManager.ProjectIdentifiableRenamed += HandleProjectIdentifiableRenamed;
        }

        private void HandleProjectIdentifiableRenamed(IdentifiableRenamedEventArgs args)
        {
            args.RenamedIdentifiers.ForEach(HandleRename);
        }

        private void HandleRename(Common.IdentifierRename rename)
        {
            // Renames of anything other than constants are ignored.
            if (!(rename.OldIdentifier is ConstantIdentifier oldConstantIdentifier)) return;
            if (!(rename.NewIdentifier is ConstantIdentifier newConstantIdentifier)) return;

            if (projectManager.Project == null) return;

            foreach (var configuration in projectManager.Project.Settings.ConfigurationSettings.Configurations)
            {
                var oldKey = ConstantValue.CreateSecretManagerKey(configuration.Name, oldConstantIdentifier.FullName);
                var newKey = ConstantValue.CreateSecretManagerKey(configuration.Name, newConstantIdentifier.FullName);
                var value = secretManager.GetValue(projectManager.Project, oldKey);
                if (value != null)
                {
                    // Clearing the old key before writing the new one keeps the value when both
                    // keys come out equal, instead of removing it.
                    secretManager.SetValue(projectManager.Project, oldKey, null);
                    secretManager.SetValue(projectManager.Project, newKey, value);
                }
            }
        }
    }
}
