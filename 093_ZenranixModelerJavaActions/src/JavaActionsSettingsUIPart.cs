/*
 * Settings UI part that adds the deprecated postfix checkbox to the project settings dialog. It
 * adds no tabs of its own. It fills only the group passed for the "Modeler" tab, and only when the
 * postfixes generation option was specified; otherwise nothing is shown. The checkbox reads and
 * writes the settings flag directly, and commits are never blocked.
 */
using System;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Common;

namespace Zenranix.Modeler.JavaActions
{
	internal class JavaActionsSettingsUIPart : IProjectSettingsUIPart
	{
		private readonly IJavaActionsSettings javaActionsSettings;

		private readonly IOptionProvider optionProvider;

		public JavaActionsSettingsUIPart([NotNull] IJavaActionsSettings javaActionsSettings, [NotNull] IOptionProvider optionProvider)
		{
			if (javaActionsSettings == null)
			{
				throw new ArgumentNullException("javaActionsSettings");
			}
			if (optionProvider == null)
			{
				throw new ArgumentNullException("optionProvider");
			}
			this.javaActionsSettings = javaActionsSettings;
			this.optionProvider = optionProvider;
		}

		public void CollectTabs(ITabCollection tabs)
		{
		}

		public void CollectControls(string tabName, IGroup grp)
		{
			// Both conditions must hold, so without the option the setting cannot be changed from
			// this dialog.
			if (optionProvider.Options.IsOptionSpecified<PostfixesGenerationOption>() && tabName == "Modeler")
			{
				GroupBoxSpec grp2 = grp.AddGroupBox("Java actions");
				grp2.AddCheckBox("Make parameter names unique in generated Java code (deprecated)").Get(() => javaActionsSettings.GeneratePostfixesForParameters).Set(delegate(bool v)
				{
					javaActionsSettings.GeneratePostfixesForParameters = v;
				})
					.Tag(javaActionsSettings);
				grp2.AddLabel("When enabled, parameter names are made unique in generated Java code when they overlap with entity or enumeration names. This feature is not needed anymore and will be removed in a future Zenranix version. Disabling it in existing projects may result in Java compilation errors when these parameters are referenced in user code.");
			}
		}

		public bool BeforeCommit()
		{
			// There is nothing to validate, so the commit always proceeds.
			return true;
		}
	}
}
