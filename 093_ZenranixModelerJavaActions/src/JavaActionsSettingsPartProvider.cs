/*
 * Exported provider that lets the settings framework create the Java actions settings part for a
 * project and the UI part that edits it, with weight 8.
 */
using System.ComponentModel.Composition;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.JavaActions
{
	[Export(typeof(IProjectSettingsPartProvider))]
	public class JavaActionsSettingsPartProvider : IProjectSettingsPartProvider
	{
		private readonly IOptionProvider optionProvider;

		public double Weight => 8.0;

		public JavaActionsSettingsPartProvider()
		{
			optionProvider = ServiceLocator.Resolve<IOptionProvider>();
		}

		public IProjectSettingsPart CreatePart(IProjectSettings container)
		{
			return new JavaActionsSettings(container);
		}

		public IProjectSettingsUIPart CreateUIPart(IProjectSettings projectSettings)
		{
			// The UI part edits the project's existing JavaActionsSettings part, found through
			// GetPart, rather than a new one.
			return new JavaActionsSettingsUIPart(projectSettings.GetPart<JavaActionsSettings>(), optionProvider);
		}
	}
}
