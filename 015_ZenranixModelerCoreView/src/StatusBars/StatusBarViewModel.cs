/*
 * Backs the status bar with its status text, a busy flag and a list of project languages with the
 * current one. The constructor subscribes to the window manager's status changes, to changes of
 * the current language code in the settings, and to project open, close and document-content
 * events. Opening a project, or changing its settings document, rebuilds Languages and picks the
 * current language again. Closing a project clears both and hides the language selector. Only an
 * outside assignment to CurrentLanguage writes the chosen code back to the settings, while
 * internal updates set the field directly.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.StatusBars
{
	public class StatusBarViewModel : ViewModel
	{
		private const string STANDBY_TEXT = "Ready";

		private readonly IMainWindowManager mainWindowManager;
		private readonly IProjectManager projectManager;
		private readonly IModelerSettingsManager modelerSettingsManager;

		private string text;
		private LanguageViewModel currentLanguage;
		private bool progressVisible;
		private bool languagesVisible;

		public StatusBarViewModel(IMainWindowManager mainWindowManager, IProjectManager projectManager, IModelerSettingsManager modelerSettingsManager)
		{
			this.mainWindowManager = mainWindowManager;
			this.projectManager = projectManager;
			this.modelerSettingsManager = modelerSettingsManager;

			StatusText = mainWindowManager.StatusText;
			Languages = new ObservableCollection<LanguageViewModel>();

			mainWindowManager.StatusChanged += OnMainWindowManagerStatusChanged;

			modelerSettingsManager.Settings.CurrentLanguageCodeChanged += UpdateCurrentLanguage;

			projectManager.ProjectOpened += (p, b) => OnProjectOpened();
			projectManager.ProjectClosed += (p, b) => OnProjectClosed();
			projectManager.ProjectDocumentContentsChanged += args => OnDocumentContentsChanged(args.Document);
		}

		public string StatusText
		{
			get => text;
			private set
			{
				// The text is trimmed, and null, empty or whitespace-only text shows the standby
				// text instead; for example "  " becomes "Ready".
				var newText = value?.Trim();
				if (string.IsNullOrEmpty(newText))
				{
					newText = STANDBY_TEXT;
				}

				SetField(ref text, newText);
			}
		}

		public ObservableCollection<LanguageViewModel> Languages { get; }

		public LanguageViewModel CurrentLanguage
		{
			get => currentLanguage;
			set
			{
				SetField(ref currentLanguage, value);

				// The code is stored per project, and only when a project is open and the new
				// value is not null.
				var project = projectManager.Project;
				if (project != null && value != null)
				{
					modelerSettingsManager.Settings.SetCurrentLanguageCode(project, currentLanguage.Code);
				}
			}
		}

		public bool ProgressVisible
		{
			get => progressVisible;
			private set { SetField(ref progressVisible, value); }
		}

		public bool LanguagesVisible
		{
			get => languagesVisible;
			private set => SetField(ref languagesVisible, value);
		}

		private void OnMainWindowManagerStatusChanged()
		{
			StatusText = mainWindowManager.StatusText;
			ProgressVisible = mainWindowManager.IsBusy;
		}

		private void OnProjectOpened()
		{
			UpdateLanguages();
			UpdateCurrentLanguage();

			LanguagesVisible = true;
		}

		private void OnProjectClosed()
		{
			Languages.Clear();
			// Clearing the field directly, not through the setter, leaves the stored language code
			// for the project untouched.
			currentLanguage = null;
			OnPropertyChanged(nameof(CurrentLanguage));

			LanguagesVisible = false;
		}

		private void OnDocumentContentsChanged(IDocumentBase document)
		{
			if (document is IProjectSettings)
			{
				UpdateLanguages();
			}
		}

		private void UpdateLanguages()
		{
			var projectLanguageSettings = projectManager.Project?.Settings.LanguageSettings;
			// Without an open project, the list is left as it is.
			if (projectLanguageSettings == null)
			{
				return;
			}

			Languages.Clear();
			Languages.AddRange(projectLanguageSettings.Languages.Select(language => new LanguageViewModel(language.DescriptionAndDefault, language.Code)));

			UpdateCurrentLanguage();
		}

		private void UpdateCurrentLanguage(string code = null)
		{
			var project = projectManager.Project;
			var projectLanguageSettings = project?.Settings.LanguageSettings;
			if (projectLanguageSettings == null)
			{
				return;
			}

			// A code passed in, as by the settings event, is used as given; otherwise the stored
			// code for the project is looked up.
			if (string.IsNullOrEmpty(code))
			{
				code = modelerSettingsManager.Settings.GetCurrentLanguageCode(project);
			}

			// Falls back to the project's default language when the code has no match. For
			// example, a stored "fr" with only "en" and "de" listed picks the default. If the
			// default is missing too, the current language becomes null.
			currentLanguage = Languages.FirstOrDefault(l => l.Code == code) ?? Languages.FirstOrDefault(l => l.Code == projectLanguageSettings.DefaultLanguageCode);
			OnPropertyChanged(nameof(CurrentLanguage));
		}
	}
}
