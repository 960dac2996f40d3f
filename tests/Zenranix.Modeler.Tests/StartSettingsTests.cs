using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// What the start takes from its settings: the styles and the theme, the user's settings, the program's settings
    /// file and its translations. The theme, the colour tables and the UI culture are a process's statics: each test
    /// that sets them runs in a second domain of its own.
    /// </summary>
    public class StartSettingsTests
    {
        /// <summary>
        /// The start's styles as Program.Main sets them: the Eto application (Program.InitEtoForms), then
        /// Program.InitStyles over the IDE's types. Once a domain: the colour tables map once (InvalidOperationException).
        /// </summary>
        internal static void InitStyles()
        {
            if (Eto.Forms.Application.Instance == null && Eto.Platform.Instance == null)
                Start("InitEtoForms");
            try
            {
                Start("InitStyles", new LoadableTypesProvider(typeof(Program).Assembly, typeof(Zenranix.Common.IUrlResolver).Assembly,
                    typeof(Zenranix.StudioPro.ExtensionsAPI.ExtensionBase).Assembly));
            }
            catch (FileNotFoundException stop) when (stop.FileName.StartsWith("PresentationFramework,"))
            {
                // Under Mono the start stops where the WPF parts' styles begin (024's MainWindowStyling), after the colour
                // tables, the theme and the styles before them.
            }
        }

        private static void Start(string step, params object[] arguments)
        {
            try
            {
                typeof(Program).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, arguments);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.GetBaseException()).Throw();
            }
        }

        // Runs a test in a second domain (settings of the tests' own file), its failure handed back.
        private static void InSecondDomain(CrossAppDomainDelegate test)
        {
            var failure = DeploymentTests.RunWithAppSettings(test);
            Assert.True(failure == null, failure);
        }

        private static void Catch(Action test)
        {
            try
            {
                test();
            }
            catch (Exception e)
            {
                AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
        }

        // The start's own InitStyles runs (the colour tables, then the theme), and the styles read
        // their colours from it (Styling's, which it reads while the tables are mapped). On a new user's
        // profile, with no settings file yet (the local application data of an empty folder), which the start leaves
        // for a later save to create.
        [Fact]
        public void TheStartsStylesRunOnANewProfileAndAStylesColourIsReadFromThem() => InSecondDomain(StartsStyles);

        private static void StartsStyles() => Catch(() =>
        {
            var profile = Path.Combine(Path.GetTempPath(), "zx-profile-" + Guid.NewGuid().ToString("N"));
            var localApplicationData = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", profile);
            try
            {
                InitStyles();
                Assert.False(Directory.Exists(profile), profile);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", localApplicationData);
            }
            ReadStylingsColours();
        });

        // A method of its own: Mono runs Styling's type initializer when it compiles a method that reads its fields.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ReadStylingsColours()
        {
            Assert.Equal(Eto.Drawing.Color.Parse("#BFE7FC"), Styling.APP_SELECTOR_COLORS_APP_SELECTED);
            Assert.Equal(ColorScheme.CommonColors.White.FromTheme(ThemeManager.CurrentTheme), Styling.APP_SELECTOR_COLORS_BACKGROUND_PRIMARY);
        }

        // The theme the preferences chose (the Work environment tab's ThemeName, as the settings file keeps it)
        // is the one the start applies, and its colours are the dark theme's. The settings row is the user's: its theme
        // is taken out again.
        [Fact]
        public void TheDarkThemeChosenInThePreferencesIsTheOneTheStartApplies()
        {
            var settingsFile = SettingsFile();
            SetThemeName(settingsFile, (int)Theme.Dark);
            try
            {
                InSecondDomain(StartsDarkStyles);
            }
            finally
            {
                SetThemeName(settingsFile, null);
            }
        }

        // As the Work environment tab's choice is stored (Windows only keeps it: ModelerSettings.ThemeName): the Theme's number.
        private static void SetThemeName(string settingsFile, int? theme) => SetSetting(settingsFile, "ThemeName", theme);

        // A value of the running version's settings row (null takes it out).
        private static void SetSetting(string settingsFile, string name, object value) => SQLiteConnector.Do(settingsFile, true, db =>
        {
            using var command = db.CreateCommand();
            command.CommandText = value != null
                ? $"UPDATE ModelerSettings SET Settings = json_set(Settings, '$.{name}', $Value) WHERE Version = $Version;"
                : $"UPDATE ModelerSettings SET Settings = json_remove(Settings, '$.{name}') WHERE Version = $Version;";
            if (value != null)
                command.AddParameter("Value", value);
            command.AddParameter("Version", Utility.Versioning.ModelerVersion.GetRealVersion());
            command.ExecuteNonQuery();
        });

        private static string SettingsFile()
        {
            // The running version's settings row, as the settings manager makes it on its first load.
            Assert.NotNull(TestApps.Core.Resolve<IModelerSettingsManager>().Settings);
            return (string)typeof(Program).Assembly.GetType("Zenranix.Modeler.Main.ModelerSettingsManager")
                .GetProperty("SettingsFilePath", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        // The UI language the preferences saved (the settings row's UILanguageCode) is the one the start's
        // own InitUICulture sets: the tests' nl-NL catalogue translates. The row is the user's: its language is put back.
        [Fact]
        public void ASavedUILanguageIsTheOneTheStartSets()
        {
            var settingsFile = SettingsFile();
            var language = TestApps.Core.Resolve<IModelerSettingsManager>().Settings.UILanguageCode;
            SetSetting(settingsFile, "UILanguageCode", "nl-NL");
            try
            {
                InSecondDomain(StartsInDutch);
            }
            finally
            {
                SetSetting(settingsFile, "UILanguageCode", language);
            }
        }

        private static void StartsInDutch() => Catch(() =>
        {
            Start("InitUICulture");
            Assert.Equal("nl-NL", Localizations.CurrentUICulture.Name);
            Assert.Equal("Annuleren", "Cancel".I18n().LocalizedValue);
        });

        private static void StartsDarkStyles() => Catch(() =>
        {
            InitStyles();

            Assert.Equal(Theme.Dark, ThemeManager.CurrentTheme);
            Eto.Drawing.Color background = ColorScheme.Background.Default;
            Assert.NotEqual(ColorScheme.Background.Default.FromTheme(Theme.Light), background);
            Eto.Drawing.Color activity = ColorScheme.MicroflowEditor.Activity.Background.Blue;
            Assert.NotEqual(ColorScheme.MicroflowEditor.Activity.Background.Blue.FromTheme(Theme.Light), activity);
        });

        // Settings saved first thing in a process (the global settings not read before: the save loads them)
        // are saved, and a new settings manager reads them back, the global ones (the product id) kept. In a second domain:
        // the start's container, each settings manager fresh.
        [Fact]
        public void SettingsSavedFirstThingInAProcessAreSavedAndReadBack() => InSecondDomain(SaveFirstThing);

        private static void SaveFirstThing() => Catch(() =>
        {
            var productId = NewSettingsManager().GlobalSettings.ProductId;
            var settingsManager = NewSettingsManager();
            var before = settingsManager.Settings.AutoCheckDelay;
            settingsManager.Settings.AutoCheckDelay = before + 100;
            try
            {
                var saving = System.Threading.Tasks.Task.Run(settingsManager.SaveSettings);
                Assert.True(saving.Wait(TimeSpan.FromSeconds(60)), "The settings were not saved within a minute.");
                var readBack = NewSettingsManager();
                Assert.Equal(before + 100, readBack.Settings.AutoCheckDelay);
                Assert.Equal(productId, readBack.GlobalSettings.ProductId);
            }
            finally
            {
                settingsManager.Settings.AutoCheckDelay = before;
                settingsManager.SaveSettings();
            }
        });

        private static IModelerSettingsManager NewSettingsManager() =>
            Program.CreateContainer(new LoadableTypesProvider(typeof(Program).Assembly, typeof(Zenranix.Common.IUrlResolver).Assembly,
                typeof(Zenranix.StudioPro.ExtensionsAPI.ExtensionBase).Assembly)).Resolve<IModelerSettingsManager>();

        // The program's own settings file, as its build ships it (studiopro.exe.config, copied
        // beside the tests from the program's output), gives what the snippet editor resolves: the documentation's
        // address, on this machine, in the editor of a snippet of a TestApps app.
        [Fact]
        public void TheProgramsSettingsFileGivesTheSnippetEditorItsDocumentationLink()
        {
            var programSettings = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "studiopro.exe.config");
            Assert.True(File.Exists(programSettings), programSettings);
            var domain = AppDomain.CreateDomain("program settings", null,
                new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = programSettings });
            // Left loaded, as DeploymentTests.RunWithAppSettings leaves its domains.
            domain.DoCallBack(ResolveDocumentationUrl);
            var failure = (string)domain.GetData("failure");
            Assert.True(failure == null, failure);
        }

        private static void ResolveDocumentationUrl() => Catch(() =>
        {
            var urlResolver = Program.CreateContainer(new LoadableTypesProvider(typeof(Program).Assembly, typeof(Zenranix.Common.IUrlResolver).Assembly,
                typeof(Zenranix.StudioPro.ExtensionsAPI.ExtensionBase).Assembly)).Resolve<Zenranix.Common.IUrlResolver>();
            var documentation = new Uri(urlResolver.ResolveDocumentationUrl());
            Assert.True(documentation.IsLoopback, documentation.ToString());
            Assert.StartsWith(urlResolver.ResolveDocumentationUrl(), urlResolver.ResolveHowToBaseUrl());

            using var app = TestApps.Create("Shop", "Sales");
            var module = app.Project.GetModules(Zenranix.Modeler.Projects.ModuleTypeFilter.Source).Single();
            var snippet = new WebUI.Forms.Documents.Snippets.Snippet(module, "Header");
            module.AddDocument(snippet, true, info: new Utility.Progress.SilentProgressInfo());
            // As the snippet's view provider makes its tabbed editor (FormBaseViewProvider.CreateTabbedEditor; the WPF host it
            // puts it in next does not load under Mono): the form editor, whose page editor warns that the app's theme has no
            // style sheets, with a link into the documentation.
            var editor = app.Container.Resolve<WebUI.Forms.IFormEditorFactory>().Create(snippet);
            var link = StartTests.Descendants(editor).OfType<System.Windows.Forms.LinkLabel>().SelectMany(l => l.Links.Cast<System.Windows.Forms.LinkLabel.Link>()).Single();
            Assert.Equal(urlResolver.ResolveDocumentationUrl() + "howto/ux/configuring-your-theme", link.LinkData);
        });

        // From a translated culture (the tests' nl-NL catalogue) back to English, whose texts are the code's
        // own: the catalogue the program ships for a culture with none of its own (Zenranix.Modeler.Localization.dll).
        [Fact]
        public void SwitchingFromATranslatedCultureBackToEnglishGivesTheOriginalTexts() => InSecondDomain(BackToEnglish);

        private static void BackToEnglish() => Catch(() =>
        {
            Localizations.SetTargetCulture(CultureInfo.GetCultureInfo("nl-NL"));
            Assert.Equal("Annuleren", "Cancel".I18n().LocalizedValue);

            Localizations.SetTargetCulture(CultureInfo.GetCultureInfo("en-US"));
            Assert.Equal("en-US", Localizations.CurrentUICulture.Name);
            Assert.Equal("Cancel", "Cancel".I18n().LocalizedValue);
        });
    }
}
