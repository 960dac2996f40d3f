/*
 * Plugin that hooks into project creation and opening so that new projects get their Java actions
 * setting adjusted. Init must run before any project event, because it resolves the option
 * provider that the handlers read. When the postfixes generation command-line option is specified,
 * new projects have parameter postfix generation switched off.
 */
using System.ComponentModel.Composition;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.JavaActions
{
	[Export(typeof(IPlugin))]
	public class JavaActionPlugin : PluginBase<JavaActionPlugin>
	{
		private IOptionProvider optionProvider;

		public override void Init()
		{
			base.Init();
			IProjectManager instance = ServiceLocator.Resolve<IProjectManager>();
			optionProvider = ServiceLocator.Resolve<IOptionProvider>();
			instance.ProjectCreated += SetJavaGenerationSettingForNewlyCreatedProjects;
			instance.ProjectOpened += SetJavaGenerationSettingForProjectsCreatedFromSprintr;
		}

		private void SetJavaGenerationSettingForProjectsCreatedFromSprintr(IProject project, bool isNewProject)
		{
			// An opened project is left alone unless opening it also created it.
			if (isNewProject)
			{
				SetJavaGenerationSetting(project);
			}
		}

		private void SetJavaGenerationSettingForNewlyCreatedProjects(IProject project, ISprintrProject sprintrProject)
		{
			SetJavaGenerationSetting(project);
		}

		private void SetJavaGenerationSetting(IProject project)
		{
			if (optionProvider.Options.IsOptionSpecified<PostfixesGenerationOption>())
			{
				project.Settings.GetPart<JavaActionsSettings>().GeneratePostfixesForParameters = false;
			}
		}
	}
}
