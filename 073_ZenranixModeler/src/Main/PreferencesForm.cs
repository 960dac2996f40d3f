/*
 * Preferences dialog that copies ModelerSettings into private fields in its constructor and binds
 * controls to those fields through Get/Set lambdas. Settings change only when OK is pressed:
 * analytics events are gathered first, then every field is written back, and the proxy and
 * version-control parts commit their own values. Experimental options are updated, settings are
 * saved, and the open project is told its structure changed. The Developers and New features tabs
 * appear only in dev mode or when experimental options exist.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Experimental;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Modeler.VersionControl;
using static System.FormattableString;

namespace Zenranix.Modeler.Main
{
	public class PreferencesForm : DefaultFormSpec
	{
		private readonly IModelerSettingsManager modelerSettingsManager;
		private readonly Core.IProjectManager projectManager;
		private readonly IDevSettingsProvider devSettingsProvider;
		private readonly IAnalyticsEventManager analyticsEventManager;
		private readonly IExperimentalOptionsProvider experimentalOptionsProvider;
		private readonly IOptionProvider optionProvider;
		private readonly IMarketRestrictions marketRestrictions;
		/// <summary>
		/// Delay in milliseconds; the control limits it to 50 through 60000.
		/// </summary>
		private int autoCheckDelay;
		private string jdkDirectory;
		private bool keepActiveDocumentSelected;
		private bool showProblemHighlightsInEditor;
		private bool enableZenranixAssist;
		private bool showZenranixAssistPerformanceBotRecommendationsInEditor;
		private bool suggestPredefinedVariables;
		/// <summary>
		/// Probability threshold from 0 to 100, editable only in dev mode.
		/// </summary>
		private int zenranixAssistSuggestionThreshold;
		private bool defaultAutoFill;
		private bool showProjectLoadLog;
		private bool newProjectsLocal;
		private bool overrideDtapEnvironment;
		private DtapEnvironment dtapEnvironment;
		private bool impersonate;
		private string impersonateVersion;
		private bool startInDevMode;
		private bool enableRunOptimizations;

		private readonly ProxySettingsFormPart proxySettingFormPart;
		private readonly IVersionControlSettingsFormPart versionControlSettingsFormPart;

		public PreferencesForm(
			IModelerSettingsManager modelerSettingsManager,
			Core.IProjectManager projectManager,
			IDevSettingsProvider devSettingsProvider,
			IAnalyticsEventManager analyticsEventManager,
			IExperimentalOptionsProvider experimentalOptionsProvider,
			IVersionControlForms versionControlForms,
			IOptionProvider optionProvider,
			IMarketRestrictions marketRestrictions)
		{
			this.modelerSettingsManager = modelerSettingsManager;
			this.projectManager = projectManager;
			this.devSettingsProvider = devSettingsProvider;
			this.analyticsEventManager = analyticsEventManager;
			this.experimentalOptionsProvider = experimentalOptionsProvider;
			this.optionProvider = optionProvider;
			this.marketRestrictions = marketRestrictions;
			// Both form parts get the Settings object read here and keep their own editable copies
			// of their values.
			ModelerSettings modelerSettings = modelerSettingsManager.Settings;
			proxySettingFormPart = new ProxySettingsFormPart(modelerSettings);
			versionControlSettingsFormPart = versionControlForms.CreateVersionControlSettingsFormPart(modelerSettings);
			autoCheckDelay = modelerSettings.AutoCheckDelay;
			jdkDirectory = modelerSettings.JdkLocation;
			enableRunOptimizations = modelerSettings.EnableRunOptimizations;
			defaultAutoFill = modelerSettings.DefaultAutoFill;
			keepActiveDocumentSelected	= modelerSettings.KeepActiveDocumentSelected;
			showProblemHighlightsInEditor = modelerSettings.ShowProblemHighlightsInEditor;
			enableZenranixAssist = modelerSettings.EnableZenranixAssist;
			suggestPredefinedVariables = modelerSettings.ShowZenranixAssistPredefinedVariablesSuggestions;
			zenranixAssistSuggestionThreshold = modelerSettings.ZenranixAssistSuggestionThreshold;
			showZenranixAssistPerformanceBotRecommendationsInEditor = modelerSettings.ShowZenranixAssistPerformanceBotRecommendationsInEditor;
			showProjectLoadLog = modelerSettings.ShowProjectLoadLog;
			newProjectsLocal = modelerSettings.NewProjectsLocal;
			overrideDtapEnvironment = modelerSettings.OverrideDtapEnvironment;
			dtapEnvironment = modelerSettings.DtapEnvironment;
			impersonate = modelerSettings.Impersonate;
			impersonateVersion = modelerSettings.ImpersonateVersion;
			startInDevMode = modelerSettings.StartInDevMode;
			// Init runs here so that HasOptions is ready by the time CollectControls checks it.
			experimentalOptionsProvider.Init();
		}
		public override string Title => "Preferences";
		public override string HelpPageName => "preferences-dialog";

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			// Tabs appear in the order added: General, Model, version control, Advanced, then the
			// optional Developers and New features tabs.
			TabControlSpec tabControl = grp.AddTabControl();

			CollectGeneralTab(tabControl);
			CollectModelTab(tabControl);
			versionControlSettingsFormPart.CollectControls(tabControl);
			CollectAdvancedTab(tabControl);
			if (devSettingsProvider.IsDevModeEnabled) {
				CollectDeveloperControls(tabControl.AddTabPage("Developers"));
			}
			if (experimentalOptionsProvider.HasOptions) {
				experimentalOptionsProvider.CollectExperimentalOptionsControls(tabControl.AddTabPage("New features"));
			}
		}

		private void CollectModelTab(TabControlSpec tabControl)
		{
			TabPageSpec tabPage = tabControl.AddTabPage("Model");

			GroupBoxSpec pagesGroup = tabPage.AddGroupBox("Pages");

			pagesGroup.AddCheckBox("When prompted by a widget to automatically fill its contents, select 'Yes' by default.")
				.Get(() => defaultAutoFill)
				.Set(v => defaultAutoFill = v);
		}

		private void CollectGeneralTab(TabControlSpec tabControl)
		{
			TabPageSpec tabPage = tabControl.AddTabPage("General");

			CollectInterfaceProperties(tabPage);
			// When the market restriction hides the Assist group, OnOKPressed still writes back
			// the Assist fields unchanged from what the constructor loaded.
			if (!marketRestrictions.ZenranixAssistDisabled) {
				CollectZenranixAssistProperties(tabPage);
			}
			CollectErrorListProperties(tabPage);
			CollectDeploymentControls(tabPage);
		}

		private void CollectAdvancedTab(TabControlSpec tabControl)
		{
			TabPageSpec tabPage = tabControl.AddTabPage("Advanced");

			proxySettingFormPart.CollectControls(tabPage);
		}

		private void CollectInterfaceProperties(IGroup form)
		{
			GroupBoxSpec interfaceGroupBox = form.AddGroupBox("Interface");
			interfaceGroupBox.AddCheckBox("Keep active document selected in the App Explorer")
				.Get(() => keepActiveDocumentSelected)
				.Set(v => keepActiveDocumentSelected = v);
		}

		private void CollectZenranixAssistProperties(IGroup form)
		{
			var groupBox = form.AddGroupBox("Zenranix Assist");
			// The Assist settings use a tab control nested inside the group box, with one tab per
			// bot.
			var tabControlWrapper = groupBox.AddTabControl();

			CollectObleVioLogicBotTab(tabControlWrapper);
			CollectObleVioPerformanceBotTab(tabControlWrapper);

		}
		private void CollectObleVioLogicBotTab(TabControlSpec tabControl) {
			var tabPage = tabControl.AddTabPage("Logic Bot");
			tabPage.AddCheckBox("Enable ObleVio Logic Bot")
				.Get(() => enableZenranixAssist)
				.Set(v => enableZenranixAssist = v);
			tabPage.AddCheckBox("Show suggestions for system variables")
				.Get(() => suggestPredefinedVariables)
				.Set(v => suggestPredefinedVariables = v);
			tabPage.AddLabel("Include system variables like ‘currentUser’ and ‘latestError’. These are excluded by default.");
			// Outside dev mode the threshold has no control, so the loaded value is saved back as
			// is.
			if(devSettingsProvider.IsDevModeEnabled)
			{
				tabPage.AddNumericUpDown("Threshold", minimum: 0, maximum: 100, increment: 1)
				.Get(() => zenranixAssistSuggestionThreshold)
				.Set(v => zenranixAssistSuggestionThreshold = v);
				tabPage.AddLabel("Sets the minimum probability threshold. Suggestions with lower probability will not be rendered. (Dev mode only)");
			}
		}
		
		private void CollectObleVioPerformanceBotTab(TabControlSpec tabControl) {
			var tabPage = tabControl.AddTabPage("Performance Bot");

			tabPage.AddCheckBox("Show recommendations in editors")
				.Get(() => showZenranixAssistPerformanceBotRecommendationsInEditor)
				.Set(v => showZenranixAssistPerformanceBotRecommendationsInEditor = v);
		}

		private void CollectErrorListProperties(IGroup form)
		{
			GroupBoxSpec errorListGroup = form.AddGroupBox("Error List");
			// 60 * 1000 makes the upper bound 60000 ms, one minute. The spinner moves in steps of
			// 500.
			errorListGroup.AddNumericUpDown("Auto-check delay", minimum: 50, maximum: 60 * 1000, increment: 500)
				.Get(() => autoCheckDelay)
				.Set(v => autoCheckDelay = v);

			errorListGroup.AddLabel("The number of milliseconds to wait before automatically checking the project after a change.")
				.IndentControlMargin();

			errorListGroup.AddCheckBox("Highlight shown errors and warnings in the editor")
				.Get(() => showProblemHighlightsInEditor)
				.Set(v => showProblemHighlightsInEditor = v);
		}

		private void CollectDeploymentControls(IGroup form)
		{
			GroupBoxSpec deploymentGroup = form.AddGroupBox("Deployment");

			// The validator returns null when the chosen directory holds a supported JDK.
			// Otherwise it turns the failed Result into an error-level validation.
			deploymentGroup.AddDirectoryPicker("JDK directory", "Select the directory where the JDK is installed. This should be the directory that contains the 'bin' directory.", string.Empty)
				.Get(() => jdkDirectory)
				.Set(v => jdkDirectory = v)
				.Validate(() =>
					{
						Result directoryContainsSupportedJdk = DeployAndRunUtil.DoesDirectoryContainSupportedJdk(jdkDirectory);
						return directoryContainsSupportedJdk.Successful ? null : Validation.FromResult(ValidationType.Error, directoryContainsSupportedJdk);
					});

			deploymentGroup.AddLabel("Java Development Kit version 11 is required to deploy and run projects. " +
					"Choose the directory that contains the 'bin' directory, e.g. C:\\Program Files\\AdoptOpenJDK\\jdk-11.0.3.7-hotspot")
				.IndentControlMargin();

			// The "Yes" and "No" options map to true and false for enableRunOptimizations.
			deploymentGroup.AddRadioButtonsBool("Enable run optimizations", "Yes", "No")
				.Get(() => enableRunOptimizations)
				.Set(v => enableRunOptimizations = v);
			deploymentGroup.AddLabel("Enabling this option will do two things: update a running project instead of restarting it if only changes to pages, layouts or snippets were made; skip Java compilation if no relevant files have changed.")
				.IndentControlMargin();
		}

		private void CollectDeveloperControls(IGroup form)
		{
			GroupBoxSpec groupBox = form.AddGroupBox("Developer features (not visible in release)");

			groupBox.AddCheckBox("Always start in developer mode (no need to hold Ctrl+Shift when starting Zenranix Studio Pro)")
				.Get(() => startInDevMode)
				.Set(v => startInDevMode = v);

			groupBox.AddCheckBox("Show logs when loading a project.")
				.Get(() => showProjectLoadLog)
				.Set(v => showProjectLoadLog = v);

			groupBox.AddCheckBox("New projects are local by default")
				.Get(() => newProjectsLocal)
				.Set(v => newProjectsLocal = v);

			// A two-column table puts the override checkbox (270 wide) next to its environment
			// combo box (100 wide).
			TableSpec overrideDtapGroupBox = groupBox.AddTable();

			overrideDtapGroupBox.AddColumn(270).AddCheckBox("Override DTAP environment (requires restart)")
				.Get(() => overrideDtapEnvironment)
				.Set(v => overrideDtapEnvironment = v);

			// Editable takes the checkbox field's value as read when the controls are collected.
			overrideDtapGroupBox.AddColumn(100).AddComboBoxEnum<DtapEnvironment>(" ")
				.Get(() => dtapEnvironment)
				.Set(v => dtapEnvironment = v)
				.Editable(overrideDtapEnvironment)
				.ShowLabel(false)
				.Width(100);

			TableSpec overrideVersionGroupBox = groupBox.AddTable();

			overrideVersionGroupBox.AddColumn(270).AddCheckBox("Impersonate version (requires restart)")
				.Get(() => impersonate)
				.Set(v => impersonate = v);

			// Like the DTAP combo box, the version text box's editability comes from the
			// impersonate value when the controls are built.
			overrideVersionGroupBox.AddColumn(100).AddTextBox("Version text")
				.Get(() => impersonateVersion)
				.Set(v => impersonateVersion = v)
				.Editable(impersonate)
				.ShowLabel(false)
				.Width(100);
		}

		/// <summary>
		/// Builds at most one event, and only when the Logic Bot toggle or the system-variable
		/// suggestion toggle differs from the stored settings. Each unchanged value is sent as
		/// null. For example, turning the bot off while leaving suggestions alone yields an event
		/// with (false, null). If neither changed, the list is empty.
		/// </summary>
		private IReadOnlyList<IAnalyticsEvent> GatherAnalyticsEvents()
		{
			var events = new List<IAnalyticsEvent>();

			ModelerSettings settingsSnapshot = modelerSettingsManager.Settings;
			bool enableAssistChanged = enableZenranixAssist != settingsSnapshot.EnableZenranixAssist;
			bool suggestVariablesChanged = suggestPredefinedVariables != settingsSnapshot.ShowZenranixAssistPredefinedVariablesSuggestions;

			if (enableAssistChanged || suggestVariablesChanged)
			{
				events.Add(new AssistSettingsChangedAnalyticsEvent(
					enableAssistChanged ? enableZenranixAssist : (bool?)null,
					suggestVariablesChanged ? suggestPredefinedVariables : (bool?)null));
			}

			return events;
		}

		public override bool OnOKPressed()
		{
			ModelerSettings settings = modelerSettingsManager.Settings;

			// This must run before the settings are overwritten below. Afterwards the compared
			// values would match and no event would be produced.
			IReadOnlyList<IAnalyticsEvent> analyticsEvents = GatherAnalyticsEvents();

			settings.AutoCheckDelay = autoCheckDelay;
			settings.JdkLocation = jdkDirectory;

			// The restart notice compares against the stored value before the assignment below, so
			// it shows only when the option actually changed.
			if (enableRunOptimizations != settings.EnableRunOptimizations) {
				Dialogs.Info($"You need to restart Zenranix Studio Pro to {(enableRunOptimizations ? "enable" : "disable")} the run optimizations.");
			}
			settings.EnableRunOptimizations = enableRunOptimizations;

			// Each part writes its own values into the settings it was given; nothing is saved
			// until SaveSettings.
			versionControlSettingsFormPart.OnOKPressed();
			proxySettingFormPart.OnOKPressed();
			settings.KeepActiveDocumentSelected = keepActiveDocumentSelected;
			settings.EnableZenranixAssist = enableZenranixAssist;
			settings.ShowZenranixAssistPredefinedVariablesSuggestions = suggestPredefinedVariables;
			settings.ZenranixAssistSuggestionThreshold = zenranixAssistSuggestionThreshold;
			settings.ShowZenranixAssistPerformanceBotRecommendationsInEditor = showZenranixAssistPerformanceBotRecommendationsInEditor;
			settings.ShowProblemHighlightsInEditor = showProblemHighlightsInEditor;
			settings.DefaultAutoFill = defaultAutoFill;
			settings.ShowProjectLoadLog = showProjectLoadLog;
			settings.NewProjectsLocal = newProjectsLocal;
			settings.OverrideDtapEnvironment = overrideDtapEnvironment;
			settings.DtapEnvironment = dtapEnvironment;
			settings.Impersonate = impersonate;
			settings.ImpersonateVersion = impersonateVersion;
			settings.StartInDevMode = startInDevMode;

			// Experimental options are updated before SaveSettings so that their changes are
			// included in the save.
			experimentalOptionsProvider.UpdateSettings();
			modelerSettingsManager.SaveSettings();

			// Project is null when no project is open; in that case no structure-changed
			// notification is raised.
			projectManager.Project?.RaiseStructureChanged();

			// The events were captured before the settings changed and are handed over through a
			// lambda.
			analyticsEventManager.SendEvents(() => analyticsEvents);

			return true;
		}
	}
}
