/*
 * Lets the user view and edit the JDK, deployment and Gradle build preferences on the "Deployment"
 * tab. Init copies values from ModelerSettings into private fields. CollectControls builds
 * controls whose Get and Set lambdas read and write those fields, so Init must run before the
 * controls are built or shown. UpdateSettings writes the fields back. Before it overwrites the
 * stored values, it compares them with the edited ones to decide whether to show a restart notice
 * and whether to request a Gradle sync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.Interface;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Jdm;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders
{
    [Service]
    public class DeploymentSettingsProvider : IModelerSettingsFormTabPageProvider, IModelerSettingsProvider
    {
        public float Weight => 20;

        private readonly IJdkLocationService jdkLocationService;
        private readonly IGradleLocationService gradleLocationService;
        private readonly IJarDependencyManager jarDependencyManager;
        private readonly IProjectManager projectManager;
        private readonly IDialogs dialogs;

        /// <summary>
        /// Holds the JDK directory for each supported Java version, keyed by version; the pickers
        /// and the search button both read and write this dictionary.
        /// </summary>
        private Dictionary<JavaVersion, string> jdkDirectories;
        private bool enableRunOptimizations;
        private bool enableBundleOptimizations;
        private bool generateFullJavaDebugInfo;
        private bool enableGradleSync;
        private bool useCustomRepos;
        private string customRepositories;
        private string gradleDirectory;
        private string gradleArguments;
        /// <summary>
        /// Built once in the constructor and shown as the lead text of the JDK hint label.
        /// </summary>
        private LocalizableString jdkDescription;

        public DeploymentSettingsProvider(
            IJdkLocationService jdkLocationService,
            IGradleLocationService gradleLocationService,
            IJarDependencyManager jarDependencyManager,
            IProjectManager projectManager,
            Deployment.Web.IModernWebClientSettingProvider modernWebClientSettingProvider,
            IModelerSettingsManager settingsManager,
            IDialogs dialogs)
        {
            this.jdkLocationService = jdkLocationService;
            this.gradleLocationService = gradleLocationService;
            this.jarDependencyManager = jarDependencyManager;
            this.projectManager = projectManager;
            this.dialogs = dialogs;

            // Collects the version numbers in supported order so that the hint text lists every
            // version the pickers below offer.
            var versions = JavaVersionExtensions.SupportedJavaVersions.Select(version => version.Number()).ToList();

            // Joins the numbers into readable text: one number stands alone, and more are
            // comma-joined with "or" before the last. For example, numbers 17 and 21 give "17 or
            // 21", and 11, 17 and 21 give "11, 17 or 21".
            string oldVersions = versions.Count == 1
                ? versions.First().ToString()
                : $"{string.Join(", ", versions.GetRange(0, versions.Count - 1))} or {versions[versions.Count - 1]}";

            jdkDescription = $"Java Development Kit version {oldVersions} is required to deploy and run projects. Choose the directory that contains the 'bin' directory";
        }

        /// <summary>
        /// Snapshots the stored settings into the editable fields. The control lambdas and the
        /// visibility checks in CollectBuildControls read these fields, so this must run before
        /// CollectControls.
        /// </summary>
        public void Init(ModelerSettings settings)
        {
            jdkDirectories = settings.JdkLocations;
            enableGradleSync = settings.EnableGradleSync;
            useCustomRepos = settings.UseCustomReposForGradle;
            customRepositories = settings.CustomReposForGradle;
            gradleDirectory = settings.GradleLocation;
            gradleArguments = settings.ExtraGradleArguments;
            enableRunOptimizations = settings.EnableRunOptimizations;
            enableBundleOptimizations = settings.EnableBundleOptimizations;
            generateFullJavaDebugInfo = settings.GenerateFullJavaDebugInfo;
        }

        /// <summary>
        /// Adds the three groups to the same tab page in a fixed order: JDK, then Deployment, then
        /// Build.
        /// </summary>
        public void CollectControls(TabControlSpec tabGroup)
        {
            var tabPage = tabGroup.FindOrCreateTabPage("Deployment");

            CollectJDKControls(tabPage);
            CollectDeploymentControls(tabPage);
            CollectBuildControls(tabPage);
        }

        private void CollectJDKControls(IGroup form)
        {
            var jdkGroupBox = form.FindOrCreateGroupBox(Localizations.NotI18n("JDK"));
            // Adds one directory picker per supported Java version, each bound to its own
            // dictionary entry through the captured javaVersion.
            foreach (var javaVersion in JavaVersionExtensions.SupportedJavaVersions)
            {
                var version = javaVersion.Number();

                jdkGroupBox
                   .AddDirectoryPicker(Localizations.I18n("JDK {0} directory", version), Localizations.I18n("Select the directory where JDK {0} is installed. This should be the directory that contains the 'bin' directory.", version))
                   .Get(() => jdkDirectories[javaVersion] ?? string.Empty)
                   .Set(dir => jdkDirectories[javaVersion] = dir)
                   .Validate(() =>
                   {
                       // An empty path counts as valid, so a version can be left unset without
                       // blocking the form; only a filled-in path is checked by the service.
                       if (string.IsNullOrEmpty(jdkDirectories[javaVersion])) return null;
                       var result = jdkLocationService.DoesDirectoryContainRequiredJdk(jdkDirectories[javaVersion], javaVersion);
                       // A null return means no error. Otherwise the service's failed result
                       // becomes an error-level validation.
                       return result.Successful ? null : Validation.FromResult(ValidationType.Error, result);
                   });
            }
            // Appends a platform-specific example path after the hint text: a Windows-style path
            // on Windows and a macOS-style path everywhere else.
            jdkGroupBox.AddLabel(jdkDescription.Concat(", ", System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows)
                ? @"e.g. C:\Program Files\Eclipse Adoptium\jdk-21.0.5.11-hotspot"
                : "e.g. /Library/Java/JavaVirtualMachines/temurin-21.jdk/Contents/Home")
                          )
                   .IndentControlMargin();
            jdkGroupBox.AddHelpPageLink("If you would like to install a different version of the JDK, read more here.", "jdk-installation")
                       .IndentControlMargin();
            jdkGroupBox.AddTable()
                       .AddColumn(width: ColumnWidth.SizeToContent)
                       .AddButton("Search for missing locations", () =>
                       {
                           // Merges detected locations into the dictionary. A version the user
                           // already set keeps its path, even if a default location was found for
                           // it.
                           foreach (var newLocation in jdkLocationService.FindDefaultJdkLocations())
                           {
                               // Fill only blank ones, and do not remove existing valid ones.
                               if (string.IsNullOrEmpty(jdkDirectories[newLocation.Key]))
                               {
                                   jdkDirectories[newLocation.Key] = newLocation.Value;
                               }
                           }
                       })
                       .IndentControlMargin();
        }

        private void CollectDeploymentControls(IGroup form)
        {
            var deploymentGroupBox = form.FindOrCreateGroupBox("Deployment");
            deploymentGroupBox.AddRadioButtonsBool("Enable run optimizations")
                              .Get(() => enableRunOptimizations)
                              .Set(v => enableRunOptimizations = v);
            deploymentGroupBox.AddLabel("Enabling this option will do two things: update a running project instead of restarting it if only changes to pages, layouts or snippets were made; skip Java compilation if no relevant files have changed.")
                              .IndentControlMargin();

            deploymentGroupBox.AddRadioButtonsBool("Optimize bundle")
               .Get(() => enableBundleOptimizations)
               .Set(v => enableBundleOptimizations = v);
            deploymentGroupBox.AddLabel("This setting only applies when using the React client. " +
                                        "Enabling it optimizes the size of the generated app bundle and speeds up the bundle process, " +
                                        "while disabling it will generate source maps that can be used for debugging during development.")
                              .IndentControlMargin();
        }

        private void CollectBuildControls(IGroup form)
        {
            var buildGroupBox = form.FindOrCreateGroupBox("Build");

            buildGroupBox.AddRadioButtonsBool("Generate full debug info")
                         .Get(() => generateFullJavaDebugInfo)
                         .Set(v => generateFullJavaDebugInfo = v);
            buildGroupBox.AddLabel("Generate all debugging information when compiling Java code (local variables, source files and line numbers). " +
                                   "Disabling this will cause generating partial debugging information (only source files and line numbers).")
                         .IndentControlMargin();

            buildGroupBox.AddRadioButtonsBool("Gradle synchronization", "Enabled", "Disabled")
                         .Get(() => enableGradleSync)
                         .Set(v => enableGradleSync = v);

            // Whether the Gradle controls exist depends on enableGradleSync when the group is
            // built. Flipping the radio button only updates the field and does not add or remove
            // the controls below.
            if (!enableGradleSync) return;

            buildGroupBox.AddDirectoryPicker("Gradle directory", "Select the directory where Gradle is installed. This should be the directory that contains the 'bin' directory.")
                                .Get(() => gradleDirectory)
                                .Set(v => gradleDirectory = v)
                                .Validate(() =>
                                {
                                    // Unlike the JDK pickers, an empty Gradle directory is not
                                    // exempt; every value is passed to the service for checking.
                                    var result = gradleLocationService.DoesDirectoryContainSupportedGradle(gradleDirectory);
                                    return result.Successful ? null : Validation.FromResult(ValidationType.Error, result);
                                });
                         buildGroupBox.AddLabel("Gradle version 8.5 or higher is required to deploy and run projects. Choose the directory that contains the 'bin' directory.")
                .IndentControlMargin();

            buildGroupBox.AddTextBox("Extra arguments")
                         .Get(() => gradleArguments)
                         .Set(gradleArguments => this.gradleArguments = gradleArguments).IndentControlMargin();

            buildGroupBox.AddRadioButtonsBool("Use custom repositories")
                         .Get(() => useCustomRepos)
                         .Set(v => useCustomRepos = v);
            buildGroupBox.AddLabel("Enabling this option will allow you to specify which repositories to use for Gradle.").IndentControlMargin();
            // The repositories box is added only if custom repositories were enabled when the
            // group was built.
            if (useCustomRepos) buildGroupBox.AddMultilineTextBox("Repositories")
                                       .Get(() => customRepositories)
                                       .Set(v => customRepositories = v);
        }


        /// <summary>
        /// Writes the edited fields back into settings, then triggers follow-up actions that depend
        /// on what changed.
        /// </summary>
        public void UpdateSettings(ModelerSettings settings)
        {
            settings.EnableBundleOptimizations = enableBundleOptimizations;

            settings.JdkLocations = jdkDirectories;

            // The comparison must happen before the assignment below; once settings holds the new
            // value, a change could no longer be detected.
            if (enableRunOptimizations != settings.EnableRunOptimizations)
            {
                string message = enableRunOptimizations
                    ? "You need to restart Zenranix Studio Pro to enable the run optimizations."
                    : "You need to restart Zenranix Studio Pro to disable the run optimizations.";
                dialogs.Info(message);
            }
            settings.EnableRunOptimizations = enableRunOptimizations;

            settings.GradleLocation = gradleDirectory;
            settings.ExtraGradleArguments = gradleArguments;
            settings.GenerateFullJavaDebugInfo = generateFullJavaDebugInfo;
            settings.EnableGradleSync = enableGradleSync;
            
            // Runs after the Gradle and debug settings have been written, so the dependency
            // manager sees the new values.
            jarDependencyManager.UpdateStatus();

            // Captures whether either repository setting differs before they are overwritten. The
            // string comparison is by value, so an unchanged text does not count as a change.
            bool settingsChanged = useCustomRepos != settings.UseCustomReposForGradle || customRepositories != settings.CustomReposForGradle;

            settings.UseCustomReposForGradle = useCustomRepos;
            settings.CustomReposForGradle = customRepositories;

            var currentProject = projectManager.Project;
            // A bundle sync is requested only when repository settings changed and a project is
            // open; with no project open the new values are just stored.
            if (settingsChanged && currentProject != null)
            {
                jarDependencyManager.RequestSync(SyncRequestType.CreateBundle);
            }
        }
    }
}
