/*
 * Collects the settings for a new app: its name, whether online platform services are on, and its
 * default language, plus a project directory held by a separate disk-location form part. The form
 * framework reads and writes the private fields through the Get and Set lambdas registered in
 * CollectControls. Each change to the name or the platform flag recomputes the project name
 * suggested to the directory part. Once OK passes the directory part's BeforeCommit check, callers
 * read the AppSettings property, which snapshots the current values.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProjectHandling.Creators
{
    internal class AppSettingsDialog : DefaultFormSpec
    {
        private const string DEFAULT_APP_NAME = "App";

        /// <summary>
        /// Owns the project directory; this dialog only feeds it a suggested project name and
        /// delegates its controls and commit check to it.
        /// </summary>
        private readonly ProjectDirectoryFormPart projectDirFormPart;

        private string appName;
        private bool isZenranixPlatformEnabled;
        private Language defaultLanguage;

        public AppSettingsDialog(
            [NotNull] IProjectDirectoryFormPartFactory projectDirectoryFormPartFactory,
            [NotNull] IModelerSettingsManager modelerSettingsManager,
            [NotNull] IDevSettingsProvider devSettingsProvider)
        {
            if (projectDirectoryFormPartFactory == null)
            {
                throw new ArgumentNullException(nameof(projectDirectoryFormPartFactory));
            }

            if (modelerSettingsManager == null)
            {
                throw new ArgumentNullException(nameof(modelerSettingsManager));
            }

            if (devSettingsProvider == null)
            {
                throw new ArgumentNullException(nameof(devSettingsProvider));
            }

            this.projectDirFormPart = projectDirectoryFormPartFactory.Create(SettingsModelHandlingConstants.DISK_LOCATION_HELP_ANCHOR);

            this.appName = DEFAULT_APP_NAME;
            // Platform services start enabled unless dev mode is on and the settings ask for new
            // projects to be local; if either is false, the flag is true.
            this.isZenranixPlatformEnabled = !(devSettingsProvider.IsDevModeEnabled && modelerSettingsManager.Settings.NewProjectsLocal);

            this.defaultLanguage = Language.FromCode("en_US");

            // Must run after the directory part and the fields are set, so the part receives
            // "App-main" at start, or "App" when the platform flag begins false.
            this.UpdateSuggestedProjectName();
        }

        public override string Title => string.Empty;

        public override int Width => 710;

        public override int ControlMargin => 180;

        public override string HelpPageName => "app-settings-dialog";

        public override string OkButtonCaption => "Create app";

        /// <summary>
        /// Builds a new object on every read, so it carries the values as they are at that moment;
        /// the name is trimmed, so "  Shop " becomes "Shop".
        /// </summary>
        public AppSettings AppSettings => new AppSettings
        {
            AppName = this.appName.Trim(),
            IsSprintrProject = this.isZenranixPlatformEnabled,
            DefaultLanguage = this.defaultLanguage,
            ProjectDirectory = this.projectDirFormPart.ProjectDirectory
        };

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            AddBanner(grp, "App Settings");

            grp.AddGroupBox("Name")
               .AddTextBox("App name")
               .Get(() => this.appName)
               .Set(v =>
               {
                   this.appName = v;
                   // Keeps the directory part's suggestion in step with the name as it is edited.
                   UpdateSuggestedProjectName();
               })
               .Validate(() => AppSettings.ValidateAppName(this.appName.Trim()));

            var zenranixPlatform = grp.AddGroupBox("Zenranix Platform");
            zenranixPlatform.AddRadioButtonsBool("Enable online services", "Yes", "No")
                          .Get(() => this.isZenranixPlatformEnabled)
                          .Set(v =>
                          {
                              this.isZenranixPlatformEnabled = v;
                              // The flag changes the suggested name's suffix, so it is recomputed
                              // here too.
                              this.UpdateSuggestedProjectName();
                          });
            zenranixPlatform.AddLabel("The Zenranix Platform online services include version control, cloud deployment and collaboration.")
                .IndentControlMargin();

            var language = grp.AddGroupBox("Language");
            language.AddComboBox("Default language", Language.PredefinedLanguages, l => l.Description)
                    .Get(() => this.defaultLanguage)
                    .Set(v => this.defaultLanguage = v)
                    .Validate(() =>
                        this.defaultLanguage != null
                            ? null
                            : Validation.FromString(ValidationType.INVALID, "No default language selected."));
            language.AddLabel("The default language is the language of the end-user interface." +
                              " You can always add other languages later on.")
                    .IndentControlMargin();

            var diskLocation = grp.AddGroupBox("Disk location");
            // The directory part adds its own controls inside this group box.
            this.projectDirFormPart.CollectControls(diskLocation);
        }

        private static void AddBanner(IGroup grp, string text)
        {
            grp.AddPanel()
               .Padding(4)
               .Margin(0, 0, 12, 0)
               .BackColor(ColorScheme.Background.Banner)
               .BorderWidth(0)
               .AddLabel(text)
               .FontSize(FontSize.Large)
               .TextColor(ColorScheme.Text.Light);
        }

        private void UpdateSuggestedProjectName()
        {
            // A blank or whitespace-only name falls back to DEFAULT_APP_NAME. For example, "  "
            // with the platform enabled gives "App-main", and "Shop" with it disabled gives
            // "Shop".
            var projectName = this.appName.Trim() == string.Empty ? DEFAULT_APP_NAME : this.appName.Trim();

            if (this.isZenranixPlatformEnabled)
            {
                projectName += "-main";
            }

            this.projectDirFormPart.SetSuggestedProjectName(projectName);
        }

        public override bool OnOKPressed()
        {
            // If the directory part rejects the commit, the method returns false and the base OK
            // handling is never called.
            if (!this.projectDirFormPart.BeforeCommit())
            {
                return false;
            }

            return base.OnOKPressed();
        }
    }
}
