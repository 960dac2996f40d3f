/*
 * Holds a project's list of configurations and tracks which one is active, and the provider
 * creates one such part for each project settings container. The list starts with a single
 * configuration named "Default". The active configuration is resolved lazily and falls back to the
 * first list entry when none has been set. Check reports an error for an empty list and otherwise
 * validates only the active configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Common.Util;
using Zenranix.ModelSDK.Structures;
using static Zenranix.Modeler.Utility.EnumUtil;
using static Zenranix.Modeler.UIFramework.FormSpec;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Settings
{
	[ModelClass("Settings", "ConfigurationSettings", SdkName = "Settings$ConfigurationSettings")]
	public sealed class ConfigurationSettings : ProjectSettingsPart, IConfigurationSettings
	{
		UndoAwareList<IConfiguration> configurations;
		IConfiguration activeConfiguration;

		public ConfigurationSettings(IProjectSettings container) : base(container)
		{
			// The list is seeded with one "Default" configuration, so a newly created settings
			// part does not start empty.
			configurations = new UndoAwareList<IConfiguration>(this, new Configuration(this, "Default"));
		}

		[ModelProperty("Configurations", RetentionType.Property, SdkName = "configurations", Mergeable = true)]
		public IList<IConfiguration> Configurations { get { return configurations; } }

		public IConfiguration ActiveConfiguration
		{
			get
			{
				// When nothing has been assigned, the first entry becomes active and is cached; an
				// empty list throws instead of returning null. The setter accepts null, which
				// makes the next get fall back to the first entry again.
				if (activeConfiguration == null)
				{
					if (configurations.Count == 0)
						throw new InvalidOperationException();
					activeConfiguration = configurations[0];
				}
				return activeConfiguration;
			}
			set
			{
				activeConfiguration = value;
			}
		}

		public IEnumerable<IConfiguration> ConfigurationsSorted
		{
			// Sorts by Name with the default string comparer and leaves the underlying list order
			// unchanged.
			get { return configurations.OrderBy(c => c.Name); }
		}

		public void Check(IProblems problems)
		{
			if (configurations.Count == 0)
				problems.AddError(ProblemDescriptions.CE0045__THERE_MUST_BE_AT_LEAST_ONE_CONFIGURATION).At(this);
			else
				ActiveConfiguration.Check(problems, Utility.DIContainer.ServiceLocator.ObsoleteResolve<ISecretManager>());
		}
	}
	[Service]
	internal class ConfigurationSettingsPartProvider : IProjectSettingsPartProvider
	{
		public IProjectSettingsPart CreatePart(IProjectSettings container) { return new ConfigurationSettings(container); }
	}
}
