/*
 * Defines the settings form shown before a new app is created, and exposes the results through the
 * AppSettings property. The form edits an app name, whether online platform services are on, a
 * default language and a disk location. CollectControls binds the fields to controls through
 * getters and setters. Changing the name or the platform choice recomputes a suggested project
 * name and passes it to the directory form part. On OK, the directory part must accept the commit
 * before the base form handles the press.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.Utility.Help;

namespace Zenranix.Modeler.ProjectHandling.Creators
{
  internal class AppSettingsDialog : DefaultFormSpec
  {
    private readonly IHelpPageOpener helpPageOpener;
    /// <summary>
    /// Holds the disk-location controls; it is created empty in the constructor and later receives
    /// suggested project names.
    /// </summary>
    private readonly ProjectDirectoryFormPart projectDirFormPart;

    private string appName;
    private bool isZenranixPlatformEnabled;
    private Language defaultLanguage;

    private const string DEFAULT_APP_NAME = "App";

    public AppSettingsDialog([NotNull] IHelpPageOpener helpPageOpener,
      [NotNull] IProjectDirectoryFormPartFactory projectDirectoryFormPartFactory,
      [NotNull] IModelerSettingsManager modelerSettingsManager, [NotNull] IDevSettingsProvider devSettingsProvider)
    {
      if (helpPageOpener == null)
      {
        throw new ArgumentNullException(nameof(helpPageOpener));
      }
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

      this.helpPageOpener = helpPageOpener;

      projectDirFormPart = projectDirectoryFormPartFactory.Create(string.Empty);
      appName = DEFAULT_APP_NAME;

      // Platform services default to on unless dev mode is enabled and the settings ask for local
      // new projects; for example, dev mode on with NewProjectsLocal true gives false, and any
      // other combination gives true.
      isZenranixPlatformEnabled = !devSettingsProvider.IsDevModeEnabled || !modelerSettingsManager.Settings.NewProjectsLocal;
      defaultLanguage = Language.FromCode("en_US");

      // Runs last so that both the form part and the platform flag exist when the first suggestion
      // is built.
      UpdateSuggestedProjectName();
    }

    public override string Title => string.Empty;

    public override int Width => 710;

    public override int ControlMargin => 180;

    public override string HelpPageName => "app-settings-dialog";

    /// <summary>
    /// A fresh snapshot is built from the current field values on every read; ProjectCreatorUI
    /// reads it after the dialog returns true.
    /// </summary>
    public AppSettings AppSettings => new AppSettings
    {
      AppName = appName,
      IsSprintrProject = isZenranixPlatformEnabled,
      DefaultLanguage = defaultLanguage,
      ProjectDirectory = projectDirFormPart.ProjectDirectory
    };

    public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
    {
      yield return new OkButton("Create app", true, false, true);
      yield return new CancelButton("Cancel", true, false);
    }

    public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
    {
      AddBanner(grp, "App Settings");

      // Editing the name refreshes the suggested project name straight away, and
      // ValidateProjectName checks each value.
      grp.AddGroupBox("Name")
        .AddTextBox("App name")
        .Get(() => appName)
        .Set(v => { appName = v; UpdateSuggestedProjectName(); })
        .Validate(ValidateProjectName);

      var zenranixPlatformGroupBox = grp.AddGroupBox("Zenranix Platform");
      // Toggling this also refreshes the suggestion, because the "-main" suffix depends on it.
      zenranixPlatformGroupBox.AddRadioButtonsBool("Enable online services", "Yes", "No", false)
        .Get(() => isZenranixPlatformEnabled)
        .Set(v => { isZenranixPlatformEnabled = v; UpdateSuggestedProjectName(); });
      zenranixPlatformGroupBox.AddLabel("The Zenranix Platform online services include version control, cloud deployment and collaboration.")
        .IndentControlMargin();
      zenranixPlatformGroupBox.AddLinkLabel("Frequently asked questions about the Zenranix Platform online services", () => helpPageOpener.OpenHelpPage("team-server-faq"))
        .IndentControlMargin();
      
      var languageGroupBox = grp.AddGroupBox("Language");
      languageGroupBox.AddComboBox("Default language", Language.PredefinedLanguages, l => l.Description)
        .Get(() => defaultLanguage)
        .Set(v => defaultLanguage = v)
        .Validate(() => defaultLanguage != null ? null : new Validation(ValidationType.Error, "No default language selected."));
      languageGroupBox.AddLabel("The default language is the language of the end-user interface. You can always add other languages later on.")
        .IndentControlMargin();

      projectDirFormPart.CollectControls(grp.AddGroupBox("Disk location"));
    }

    private static void AddBanner(IGroup grp, string text)
    {
      grp.AddPanel().Padding(4).Margin(0, 0, 12, 0)
        .BackColor(Theming.ColorScheme.Window.BannerBackground).BorderWidth(0)
        .AddLabel(text).FontSize(FontSize.Title).TextColor(Theming.ColorScheme.Window.BannerText);
    }

    /// <summary>
    /// Uses the trimmed name, or the default when the name is null or blank, and appends "-main"
    /// when platform services are on; for example, " Shop " with services on suggests "Shop-main",
    /// and an empty name with services off suggests "App".
    /// </summary>
    private void UpdateSuggestedProjectName()
    {
      var projectName = string.IsNullOrEmpty(appName?.Trim()) ? DEFAULT_APP_NAME : appName.Trim();
      if (isZenranixPlatformEnabled)
      {
        projectName += "-main";
      }
      projectDirFormPart.SetSuggestedProjectName(projectName);
    }

    private Validation ValidateProjectName()
    {
      if (string.IsNullOrEmpty(appName?.Trim()))
      {
        return new Validation(ValidationType.Error, "The app name cannot be empty.");
      }
      // Semicolons are rejected even when the file system would accept the name; a null return
      // means the name is valid.
      if (!FileSystemUtil.IsValidFileName(appName.Trim()) || appName.Contains(";"))
      {
        return new Validation(ValidationType.Error, "The app name is not a valid file name.");
      }
      return null;
    }

    public override bool OnOKPressed()
    {
      // If the directory part refuses to commit, false is returned and the base OK handling is
      // skipped.
      if (!projectDirFormPart.BeforeCommit())
      {
        return false;
      }
      return base.OnOKPressed();
    }
  }
}
