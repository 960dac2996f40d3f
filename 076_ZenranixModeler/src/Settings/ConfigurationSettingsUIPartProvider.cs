/*
 * Adds a Configurations tab to the project settings dialog. The provider builds a fresh
 * ConfigurationsUIPart for each settings session, and that part lists the project's configurations
 * in a grid with new, edit, delete, duplicate and make-active tools. The active configuration is
 * kept in a local field, seeded from the local run configurations manager. Each successful create,
 * edit or duplicate changes it, and so does Make active, but it reaches the manager only in
 * BeforeCommit. Edits run in a dialog transaction on the configuration. BeforeCommit also blanks
 * database fields that do not apply to the chosen database type.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Core.View.Settings.ProjectSettings;
using Zenranix.Modeler.Integration.DataContract.Service;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Operations.GetIcon;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.ProServiceConnector;
using Zenranix.Modeler.SyncAgent.SyncProModels;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects.Checks;
using Zenranix.Modeler.Projects.RunConfigurations;
using Zenranix.Modeler.Projects.Runtime;

namespace Zenranix.Modeler.Settings
{
    [Service]
    internal class ConfigurationSettingsUIPartProvider : ProjectSettingsUIPartProviderBase
    {
        private readonly IDialogManager dialogManager;
        private readonly IDialogs dialogs;
        private readonly ILocalRunConfigurationsManager localRunConfigurationsManager;
        private readonly ISecretManager secretManager;

        public ConfigurationSettingsUIPartProvider(IDialogManager dialogManager, IDialogs dialogs,
            ILocalRunConfigurationsManager localRunConfigurationsManager,
            ISecretManager secretManager)
        {
            this.dialogManager = dialogManager;
            this.dialogs = dialogs;
            this.localRunConfigurationsManager = localRunConfigurationsManager;
            this.secretManager = secretManager;
        }

        public override double Weight => 1.0;
        /// <summary>
        /// A new part is created on each call, so every session starts its active selection from
        /// the manager's current value.
        /// </summary>
        public override IProjectSettingsUIPart CreateUIPart(IProjectSettings projectSettings)
        {
            return new ConfigurationsUIPart(projectSettings.ConfigurationSettings, dialogManager, dialogs, localRunConfigurationsManager, secretManager);
        }
    }

    public class ConfigurationsUIPart : IProjectSettingsUIPart
    {
        private readonly IConfigurationSettings settings;
        /// <summary>
        /// Pending active choice, not yet applied to the manager. The grid and DeleteConfiguration
        /// compare it by reference.
        /// </summary>
        private IConfiguration activeConfiguration;
        private readonly IDialogManager dialogManager;
        private readonly IDialogs dialogs;
        private readonly ILocalRunConfigurationsManager localRunConfigurationsManager;
        private readonly ISecretManager secretManager;

        public ConfigurationsUIPart(IConfigurationSettings settings, IDialogManager dialogManager, IDialogs dialogs,
            ILocalRunConfigurationsManager localRunConfigurationsManager,
            ISecretManager secretManager)
        {
            this.settings = settings;
            this.dialogManager = dialogManager;
            this.dialogs = dialogs;
            this.localRunConfigurationsManager = localRunConfigurationsManager;
            this.secretManager = secretManager;
            activeConfiguration = localRunConfigurationsManager.ActiveConfiguration;
        }

        /// <summary>
        /// Shared key between CollectTabs and CollectControls; for any other tab name
        /// CollectControls adds nothing.
        /// </summary>
        private readonly LocalizableString TAB_NAME = "Configurations";

        public void CollectTabs(ITabCollection tabs)
        {
            tabs.AddTab(TAB_NAME, 1);
        }

        public void CollectControls(LocalizableString tabName, IGroup group)
        {
            if (tabName != TAB_NAME)
                return;

            group.AddLabel("Configurations contain database and server settings. " +
                           "Any number of configurations can be defined. The active configuration is user specific and can " +
                           "also be changed through the Run menu. A configuration is used when running locally from Zenranix Studio Pro or from Eclipse.");
            group.AddGrid("Configurations", () => this.settings.Configurations, InitGrid).Resizable();
        }

        private void InitGrid(IEtoGridConfig<IConfiguration> config)
        {
            // Only the exact instance held in activeConfiguration gets the check icon, so a copy
            // with equal data shows none.
            config.AddIconColumn("Active", 60, c => ReferenceEquals(c, this.activeConfiguration)
                ? EtoIcons.Check
                : null)
                .FixedWidth();
            config.AddTextColumn("Configuration name", 10, c => c.Name)
                .Sort();
            config.AddTextColumn("Database type", 10, c => EnumUtil.GetCaption(c.DatabaseType));
            config.AddTextColumn("Application root URL", 10, c => c.ApplicationRootUrl);
            config.AddToolNewButton(CreateConfiguration);
            config.AddToolEditButton(EditConfiguration);
            config.AddToolDeleteButton(DeleteConfiguration);
            config.AddToolSeparator();
            // Both custom buttons use configs[0]; their Enabled rule requires exactly one selected
            // item, so index 0 is that item.
            config.AddToolCustomManyButton("Duplicate", (configs) => DuplicateConfiguration(configs[0]))
                .Image(EtoIcons.Duplicate)
                .Enabled(configs => Result.Conditional(configs.Count == 1, "please select exactly one configuration"));
            config.AddToolCustomManyButton("Make active", (configs) => MakeActive(configs[0]))
                .Image(EtoIcons.Check)
                .Enabled(configs => Result.Conditional(configs.Count == 1, "please select exactly one configuration"));
        }

        /// <summary>
        /// Changes only the pending field; the manager sees it when BeforeCommit runs.
        /// </summary>
        private void MakeActive(IConfiguration config)
        {
            this.activeConfiguration = config;
        }

        /// <summary>
        /// Proposes a name that differs, ignoring case, from every existing name. If the dialog
        /// fails or is cancelled it returns null and nothing is added. On success the configuration
        /// joins the list and becomes active.
        /// </summary>
        Configuration CreateConfiguration()
        {
            HashSet<string> scopeNames = this.settings.Configurations.Select(c => c.Name).ToSet();
            string name = StringUtil.GetUniqueNameIgnoreCase("Configuration", scopeNames);
            Configuration config = new Configuration(this.settings, name);
            if (!EditConfiguration(true, config, scopeNames))
            {
                return null;
            }
            this.settings.Configurations.Add(config);
            this.activeConfiguration = config;
            return config;
        }

        private void EditConfiguration(IConfiguration config)
        {
            // Leaves the edited configuration out of the taken names, so keeping its current name
            // is not treated as a clash.
            HashSet<string> scopeNames = this.settings.Configurations.Where(c => c != config).Select(c => c.Name).ToSet();
            if (EditConfiguration(false, config, scopeNames))
            {
                this.activeConfiguration = config;
            }
        }

        /// <summary>
        /// Shared by create, edit and duplicate; scopeNames are the names the form treats as taken.
        /// Callers add or activate only when this returns true.
        /// </summary>
        bool EditConfiguration(bool isNew, IConfiguration config, HashSet<string> scopeNames)
        {
            return this.dialogManager.ShowEtoDialogInTransaction(new EditConfigurationForm(config, scopeNames, isNew, this.dialogManager, this.dialogs, secretManager), config, "edit configuration");
        }

        void DeleteConfiguration(IConfiguration config)
        {
            // Keeps at least one configuration in the list, which the index 0 fallback below
            // relies on.
            if (this.settings.Configurations.Count == 1)
            {
                this.dialogs.Info("You cannot delete the last configuration.");
                return;
            }

            // Before removal, passes null to the secret manager for the secret key of each
            // constant value of the configuration, under this project.
            config.ConstantValues.ForEach(constantValue =>
            {
                this.secretManager.SetValue(this.settings.GetProject(), constantValue.SecretManagerKey, null);
            });

            this.settings.Configurations.Remove(config);
            // If the deleted configuration was active, the first remaining one takes over; the
            // count check above guarantees that one exists.
            if (ReferenceEquals(this.activeConfiguration, config))
            {
                this.activeConfiguration = this.settings.Configurations[0];
            }
        }

        void DuplicateConfiguration(IConfiguration original)
        {
            HashSet<string> scopeNames = this.settings.Configurations.Select(c => c.Name).ToSet();
            string name = StringUtil.GetUniqueNameIgnoreCase(original.Name, scopeNames);
            // The copy is made against this.settings and renamed before the dialog opens, with
            // isNew set to true. It is added and made active only if the dialog succeeds, so a
            // cancelled duplicate leaves the list unchanged.
            IConfiguration copy = Replicator.MakeCopy(original, this.settings);
            copy.Name = name;
            if (EditConfiguration(true, copy, scopeNames))
            {
                this.settings.Configurations.Add(copy);
                this.activeConfiguration = copy;
            }
        }

        public bool BeforeCommit()
        {
            // The pending active choice is applied here, at commit, rather than when the user
            // picks it in the grid.
            localRunConfigurationsManager.ActiveConfiguration = activeConfiguration;

            //cleanup unused settings for configurations so that they won't be saved
            foreach (IConfiguration configuration in this.settings.Configurations)
            {
                // With no database, connection fields are blanked; integrated security is kept
                // only for SQL Server, so stale values from other types are not saved.
                if (configuration.DatabaseType == DatabaseType.None)
                {
                    configuration.DatabaseUserName = configuration.DatabasePassword = configuration.DatabaseUrl = "";
                }
                if (configuration.DatabaseType != DatabaseType.MicrosoftSQLServer)
                {
                    configuration.DatabaseUseIntegratedSecurity = false;
                }
            }

            // Always returns true, so this part never blocks the commit.
            return true;
        }
    }
}
