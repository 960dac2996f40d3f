/*
 * Builds the "Configurations" tab of project settings: a grid of all configurations with toolbar
 * actions to create, edit, delete, duplicate and activate them. The chosen active configuration
 * lives in a local field while the dialog is open. It is written back to the settings part and to
 * the per-user modeler settings only in BeforeCommit. New and duplicated configurations join the
 * list only after their edit dialog returns true. The undo manager is enabled only while an edit
 * dialog is showing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Common.Util;
using Zenranix.ModelSDK.Structures;
using static Zenranix.Modeler.Utility.EnumUtil;
using static Zenranix.Modeler.UIFramework.FormSpec;

namespace Zenranix.Modeler.Settings
{
	[Service]
	internal class ConfigurationSettingsUIPartProvider : ProjectSettingsUIPartProviderBase
	{
		readonly IModelerSettingsManager modelerSettingsManager;

		public ConfigurationSettingsUIPartProvider(IModelerSettingsManager modelerSettingsManager)
		{
			this.modelerSettingsManager = modelerSettingsManager;
		}

		public override double Weight { get { return 1.0; } }

		public override IProjectSettingsUIPart CreateUIPart(IProjectSettings projectSettings)
		{
			return new ConfigurationsUIPart(projectSettings.ConfigurationSettings, modelerSettingsManager);
		}
	}

	public class ConfigurationsUIPart : IProjectSettingsUIPart
	{
		private static readonly Eto.Drawing.Image activeIcon = EtoIcons.Check;
		private static readonly Eto.Drawing.Image duplicateIcon = EtoIcons.Duplicate;
		private const string TAB_NAME = "Configurations";
		readonly IConfigurationSettings settings;
		/// <summary>
		/// Working copy of the active configuration, taken from the settings at construction; the
		/// Active column and the toolbar actions read and change this field, not the settings.
		/// </summary>
		IConfiguration activeConfiguration;
		private readonly IModelerSettingsManager modelerSettingsManager;

		public ConfigurationsUIPart(IConfigurationSettings settings, IModelerSettingsManager modelerSettingsManager)
		{
			this.settings = settings;
			activeConfiguration = settings.ActiveConfiguration;
			this.modelerSettingsManager = modelerSettingsManager;
		}

		public void CollectTabs(ITabCollection tabs)
		{
			tabs.AddTab(TAB_NAME, 1);
		}

		public void CollectControls(string tabName, IGroup group)
		{
			// Controls are added only for the tab registered in CollectTabs; calls for any other
			// tab name do nothing.
			if (tabName != TAB_NAME)
				return;

			group.AddLabel("Configurations contain database and server settings. Any number of configurations can be defined. " +
			               "The active configuration is user specific and can also be changed through the Run menu. " +
			               "A configuration is used when running locally from Zenranix Studio Pro or from Eclipse.");
			// The rows come from a delegate rather than a snapshot, so the grid reads
			// settings.Configurations again after adds and removes.
			group.AddGrid(TAB_NAME, () => settings.Configurations, InitGrid, 160).Resizable();
		}

		private void InitGrid(IEtoGridConfig<IConfiguration> config)
		{
			// The comparison is by reference, so the icon marks the row that is the working active
			// configuration.
			config.AddIconColumn("Active", 60, c => c == activeConfiguration ? activeIcon : null).FixedWidth();
			config.AddTextColumn("Configuration name", 10, c => c.Name).Sort();
			config.AddTextColumn("Database type", 10, c => c.DatabaseType.GetCaption());
			config.AddTextColumn("Application root URL", 10, c => c.ApplicationRootUrl);

			config.AddToolNewButton(CreateConfiguration);
			config.AddToolEditButton(EditConfiguration);
			config.AddToolDeleteButton(DeleteConfiguration);
			config.AddToolSeparator();
			// Both custom buttons act on configs[0]; their Enabled condition allows a selection of
			// exactly one, so that index is in range.
			config.AddToolCustomManyButton("Duplicate", configs => DuplicateConfiguration(configs[0]))
				.Image(duplicateIcon)
				.Enabled(configs => Result.Conditional(configs.Count == 1, "please select exactly one configuration"));
			config.AddToolCustomManyButton("Make active", configs => MakeActive(configs[0]))
				.Image(activeIcon)
				.Enabled(configs => Result.Conditional(configs.Count == 1, "please select exactly one configuration"));
		}

		void MakeActive(IConfiguration config)
		{
			activeConfiguration = config;
		}

		Configuration CreateConfiguration()
		{
			var existingConfigurationNames = settings.Configurations.Select(c => c.Name).ToSet();
			var name = StringUtil.GetUniqueNameIgnoreCase("Configuration", existingConfigurationNames);
			var config = new Configuration(settings, name);
			// A cancelled dialog returns null and leaves the list unchanged; on success the new
			// configuration is appended and made active.
			if (!EditConfiguration("New", config, existingConfigurationNames))
				return null;
			settings.Configurations.Add(config);
			activeConfiguration = config;
			return config;
		}

		void EditConfiguration(IConfiguration config)
		{
			// The edited configuration is left out of the name scope so that keeping its current
			// name does not count as a clash.
			var scopeNames = settings.Configurations.Where(c => c != config).Select(c => c.Name).ToSet();
			if (EditConfiguration("Edit", config, scopeNames))
				activeConfiguration = config;
		}

		bool EditConfiguration(string verb, IConfiguration config, HashSet<string> scopeNames)
		{
			// The finally block turns the undo manager off again even if the dialog throws.
			settings.Container.UndoManager.Enabled = true;
			try
			{
				return new EditConfigurationForm(config, scopeNames, verb)
					.ShowEtoDialogInTransaction(config, "edit configuration");
			}
			finally
			{
				settings.Container.UndoManager.Enabled = false;
			}
		}

		void DeleteConfiguration(IConfiguration config)
		{
			// Refusing to remove the only entry keeps at least one configuration for the active
			// fallback below.
			if (settings.Configurations.Count == 1)
			{
				Dialogs.Info("You cannot delete the last configuration.");
				return;
			}
			settings.Configurations.Remove(config);
			// Deleting the active one makes the first remaining entry active; for example,
			// deleting active B from [A, B, C] leaves [A, C] with A active.
			if (activeConfiguration == config)
				activeConfiguration = settings.Configurations[0];
		}

		void DuplicateConfiguration(IConfiguration original)
		{
			var existingConfigurationNames = settings.Configurations.Select(c => c.Name).ToSet();
			// The original's own name is in the set, so the copy gets a different unique name
			// before its dialog opens.
			var name = StringUtil.GetUniqueNameIgnoreCase(original.Name, existingConfigurationNames);
			var config = original.MakeCopy(settings);
			config.Name = name;
			if (EditConfiguration("New", config, existingConfigurationNames))
			{
				settings.Configurations.Add(config);
				activeConfiguration = config;
			}
		}

		public bool BeforeCommit()
		{
			// The working choice goes to the settings part and, as an ID string keyed by the
			// project file path, to the modeler settings.
			settings.ActiveConfiguration = activeConfiguration;
			modelerSettingsManager.Settings.SetActiveConfigurationID(settings.GetProject().FilePath, activeConfiguration.ID.ToString());
			foreach (var config in settings.Configurations)
			{
				// HSQLDB configurations have URL, user name and password reset to empty strings,
				// and integrated security is kept only for SQL Server configurations.
				if (config.DatabaseType == DatabaseType.Hsqldb)
					config.DatabaseUrl = config.DatabaseUserName = config.DatabasePassword = "";
				if (config.DatabaseType != DatabaseType.SqlServer)
					config.DatabaseUseIntegratedSecurity = false;
			}
			// Always returns true, so this part never blocks the commit.
			return true;
		}
	}
}
