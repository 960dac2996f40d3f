/*
 * Holds the project's list of server configurations as a settings part, starting with one
 * configuration named "Default". Check reports an error when the list is empty.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
	[Storage.ModelClass("Settings", "ConfigurationSettings", SdkName = "Settings$ConfigurationSettings")]
	public sealed class ConfigurationSettings : ProjectSettingsPart, ICheckable, IConfigurationSettings
	{
		/// <summary>
		/// Sorted by Name anew on each enumeration; the stored list keeps its own order.
		/// </summary>
		public IEnumerable<IConfiguration> ConfigurationsSorted => configurations.OrderBy(c => c.Name);

		private readonly UndoAwareList<IConfiguration> configurations;
		[Storage.ModelProperty(RetentionType = RetentionType.Located, SdkName = "configurations", Mergeable = true)]
		public IList<IConfiguration> Configurations => this.configurations;

		#region Checks

		public void Check(IProblems problems)
		{
			// check if there is any configuration
			if (this.configurations.Count == 0)
			{
				problems.AddError(ProblemDescriptions.CE0045__THERE_MUST_BE_AT_LEAST_ONE_CONFIGURATION).At(this);
			}
		}

		#endregion

		public ConfigurationSettings(IProjectSettings container) : base(container)
		{
			// The initial "Default" entry lets a freshly created settings part pass Check.
			this.configurations = new UndoAwareList<IConfiguration>(this, new[] {new Configuration(this, "Default")});
		}
	}
}
