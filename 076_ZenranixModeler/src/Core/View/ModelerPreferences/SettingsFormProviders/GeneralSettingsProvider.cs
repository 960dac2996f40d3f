/*
 * Holds an editable copy of five general preferences while the preferences form is open. Init
 * copies them out of ModelerSettings, CollectControls adds controls whose getter and setter
 * lambdas read and write those copies, and UpdateSettings writes the copies back. Init must
 * therefore run before the controls are read, and within this class ModelerSettings changes only
 * when UpdateSettings is called.
 */
using Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.Interface;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders
{
	[Utility.Service]
	public class GeneralSettingsProvider : IModelerSettingsFormTabPageProvider
	{
		private int autoCheckDelay;
		private string defaultProjectsDirectory;
		private bool keepActiveDocumentSelected;
		private bool showProblemHighlightsInEditor;
		private bool enableAutoSave;

		/// <summary>
		/// Fixed weight of this provider; the Model and Work environment providers use 30 and 50.
		/// </summary>
		public float Weight => 10;

		public void Init(ModelerSettings settings)
		{
			autoCheckDelay = settings.AutoCheckDelay;
			defaultProjectsDirectory = settings.DefaultProjectsDirectory;
			keepActiveDocumentSelected = settings.KeepActiveDocumentSelected;
			showProblemHighlightsInEditor = settings.ShowProblemHighlightsInEditor;
			enableAutoSave = settings.EnableAutoSave;
		}

		/// <summary>
		/// Builds the General tab with four group boxes in a fixed order: autosave, interface,
		/// error list, then disk location. The tab and each box are fetched with FindOrCreate calls
		/// by caption rather than always added fresh.
		/// </summary>
		public void CollectControls(TabControlSpec tabGroup)
		{
			TabPageSpec generalTab = tabGroup.FindOrCreateTabPage(("General"));

			CollectAutoSaveProperties(generalTab);
			CollectInterfaceProperties(generalTab);
			CollectErrorListProperties(generalTab);
			CollectDiskLocationControls(generalTab);
		}

		private void CollectAutoSaveProperties(IGroup form)
		{
			var autoSaveBox = form.FindOrCreateGroupBox(("Autosave"));

			autoSaveBox.AddCheckBox(("Enable autosave"))
				.Get(() => enableAutoSave)
				.Set(v => enableAutoSave = v);

			autoSaveBox.AddLabel(("Automatically save your changes instead of asking."))
				.Indent(20);
		}

		private void CollectInterfaceProperties(IGroup form)
		{
			var entitySortingBox = form.FindOrCreateGroupBox(("Interface"));
			entitySortingBox.AddCheckBox(("Keep active document selected in the App Explorer"))
				.Get(() => keepActiveDocumentSelected)
				.Set(v => keepActiveDocumentSelected = v);
		}

		private void CollectErrorListProperties(IGroup form)
		{
			var errorListGroupBox = form.FindOrCreateGroupBox(("Error list"));

			// The value runs from 50 to 60000 with a step of 500. The label below gives these as
			// milliseconds, so the longest delay is one minute.
			errorListGroupBox.AddNumericUpDown(("Auto-check delay"), 50, 60000, 500)
				.Get(() => autoCheckDelay)
				.Set(v => autoCheckDelay = v);
			errorListGroupBox.AddLabel(("The number of milliseconds to wait before automatically checking the project after a change."))
				.IndentControlMargin();

			errorListGroupBox.AddCheckBox(("Highlight shown errors and warnings in the editor"))
				.Get(() => showProblemHighlightsInEditor)
				.Set(v => showProblemHighlightsInEditor = v);
		}

		private void CollectDiskLocationControls(IGroup form)
		{
			var diskLocationBox = form.FindOrCreateGroupBox(("Disk location"));

			// The picker edits the path string directly, and this text is the prompt shown while
			// choosing a folder.
			diskLocationBox.AddDirectoryPicker(("Default app directory"), ("Select the directory where new apps will be stored."), "")
				.Get(() => defaultProjectsDirectory)
				.Set(v => defaultProjectsDirectory = v);
			diskLocationBox.AddLabel(("The default app directory for your apps to be created in. This setting is automatically updated when a new app is created in a different location."))
				.IndentControlMargin();
		}

		/// <summary>
		/// Writes back every copied field, unchanged ones included, so calling it without edits
		/// leaves the settings as Init read them.
		/// </summary>
		public void UpdateSettings(ModelerSettings settings)
		{
			settings.EnableAutoSave = enableAutoSave;
			settings.KeepActiveDocumentSelected = keepActiveDocumentSelected;
			settings.AutoCheckDelay = autoCheckDelay;
			settings.ShowProblemHighlightsInEditor = showProblemHighlightsInEditor;
			settings.DefaultProjectsDirectory = defaultProjectsDirectory;
		}
	}
}
