/*
 * Lets the user pick the organization, space and app from the environment returned by the login
 * step, optionally create a new app, and choose how the buildpack is determined.
 * CollectStepControls builds four control groups in order. Each later group reads the names chosen
 * in the earlier ones, so the lists shown depend on the current organization and space. Next
 * writes the choices into the shared wizard state. When a new app is requested, it first creates
 * the app through the connector using a temporary zip. It then switches the step to treat that app
 * as an existing one and moves to the configuration step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Ionic.Zip;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.UIFramework.Wizards;

namespace Zenranix.Modeler.Deployment.CloudFoundry
{
  internal class CloudFoundrySelectAppWizardStep :
    CloudFoundrySettingsWizardStep,
    IHasNextWizardForm
  {
    private readonly CloudFoundrySettingsWizard wizard;

    private readonly CloudFoundrySettingsWizardState state;

    private readonly ICloudFoundryConnector connector;

    private CloudFoundrySelectAppWizardStep.BuildPackType buildPackType;

    private string organizationName;

    private string spaceName;

    private bool selectExistingApp;

    private string existingAppName;

    private string _newAppName;

    private string domain;

    private string _buildpack;

    /// <summary>
    /// These trimmed views are what validation, the saved state and the create call use. The raw
    /// fields hold exactly what the text boxes show.
    /// </summary>
    private string NewAppName => this._newAppName.Trim();

    private string Buildpack => this._buildpack.Trim();

    public CloudFoundrySelectAppWizardStep(
      [NotNull] CloudFoundrySettingsWizard wizard,
      [NotNull] CloudFoundrySettingsWizardState state,
      [NotNull] ICloudFoundryConnector connector)
    {
      this.wizard = wizard ?? throw new ArgumentNullException(nameof (wizard));
      this.state = state ?? throw new ArgumentNullException(nameof (state));
      this.connector = connector ?? throw new ArgumentNullException(nameof (connector));
      this.organizationName = state.Settings.Organization;
      this.spaceName = state.Settings.Space;
      this.existingAppName = state.Settings.App;
      // Every new instance starts in existing-app mode with a blank new-app name, and the saved
      // app name preselects the combo box.
      this.selectExistingApp = true;
      this._newAppName = "";
      this._buildpack = state.Settings.Buildpack;
      // Maps the stored buildpack to a radio choice: a value that is the default becomes Default,
      // otherwise an empty value becomes AutoDiscovery, and anything else becomes Custom. For
      // example, a saved custom URL gives Custom and appears in an editable box.
      this.buildPackType = state.Buildpack.IsDefault ? CloudFoundrySelectAppWizardStep.BuildPackType.Default : (state.Buildpack.IsEmpty ? CloudFoundrySelectAppWizardStep.BuildPackType.AutoDiscovery : CloudFoundrySelectAppWizardStep.BuildPackType.Custom);
    }

    protected override void CollectStepControls(IGroup grp)
    {
      grp.AddLabel("Please select your app.").BoldFontStyle(true).Margin(new int?(24), new int?(0), new int?(24), new int?(6));
      this.CollectOrganizationControls(grp);
      this.CollectSpaceControls(grp);
      this.CollectAppControls(grp);
      this.CollectBuildpackControls(grp);
    }

    private void CollectOrganizationControls(IGroup grp)
    {
      // With exactly one organization and nothing chosen yet, that organization is preselected. A
      // previously chosen name is kept even if it is no longer listed, and the note below explains
      // it.
      List<string> organizationNames = this.state.Environment.Organizations.Select<Organization, string>(o => o.Name).ToList<string>();
      if (organizationNames.Count == 1 && String.IsNullOrEmpty(this.organizationName))
        this.organizationName = organizationNames.First<string>();
      grp.AddComboBoxString("Organization", organizationNames, false).Get(() => this.organizationName).Set(v => this.organizationName = v).Validate(() => Validation.BlockingError(organizationNames.Contains(this.organizationName), "No organization selected."));
      if (String.IsNullOrEmpty(this.organizationName) || organizationNames.Contains(this.organizationName))
        return;
      grp.AddLabel("Note: the previously selected organization '" + this.organizationName + "' does not exist anymore.", 0, false).IndentControlMargin();
    }

    private void CollectSpaceControls(IGroup grp)
    {
      Organization selectedOrganization = this.state.Environment.Organizations.FirstOrDefault<Organization>(o => o.Name == this.organizationName);
      // If the chosen organization is not found, FirstOrDefault gives null and the space list
      // falls back to the empty sequence passed as the default. The combo box is then empty and
      // its validation blocks.
      List<string> spaceNames = selectedOrganization.Apply<Organization, IEnumerable<Space>>(o => o.Spaces, Enumerable.Empty<Space>()).Select<Space, string>(s => s.Name).ToList<string>();
      if (spaceNames.Count == 1 && String.IsNullOrEmpty(spaceName))
        spaceName = spaceNames.First<string>();
      grp.AddComboBoxString("Space", spaceNames, false).Get(() => this.spaceName).Set(v => this.spaceName = v).Validate(() => Validation.BlockingError(spaceNames.Contains(this.spaceName), "No space selected."));
      if (String.IsNullOrEmpty(this.spaceName) || spaceNames.Contains(this.spaceName))
        return;
      grp.AddLabel("Note: the previously selected space '" + this.spaceName + "' does not exist anymore.", 0, false).IndentControlMargin();
    }

    private void CollectAppControls(IGroup grp)
    {
      grp.AddRadioButtonsBool("App", "Select existing app", "Create new app", false, null, 0).Get(() => this.selectExistingApp).Set(v => this.selectExistingApp = v);
      // Walks from organization to space by the current names and ends with an empty list when
      // either is missing. This list feeds both the existing-app combo box and the duplicate check
      // for a new name.
      List<string> appNames = this.state.Environment.Organizations.FirstOrDefault<Organization>(o => o.Name == this.organizationName).Apply<Organization, Space>(o => o.Spaces.FirstOrDefault<Space>(s => s.Name == this.spaceName), null).Apply<Space, IEnumerable<string>>(s => s.Apps, Enumerable.Empty<string>()).ToList<string>();
      if (this.selectExistingApp)
      {
        grp.AddComboBoxString("App", appNames, false).Get(() => this.existingAppName).Set(v => this.existingAppName = v).Validate(() => Validation.BlockingError(appNames.Contains(this.existingAppName), "No app selected.")).ShowLabel(false).IndentControlMargin();
        if (String.IsNullOrEmpty(this.existingAppName) || appNames.Contains(this.existingAppName))
          return;
        grp.AddLabel("Note: the previously selected app '" + this.existingAppName + "' does not exist anymore.", 0, false).IndentControlMargin();
      }
      else
      {
        // A single domain is assigned without showing a combo box. With zero or several domains,
        // the user must pick one that is in the list.
        if (this.state.Environment.Domains.Count == 1)
          this.domain = this.state.Environment.Domains.First<string>();
        else
          grp.AddComboBoxString("Domain", this.state.Environment.Domains, false).Get(() => this.domain).Set(v => this.domain = v).Validate(() => Validation.BlockingError(this.state.Environment.Domains.Contains(this.domain), "No domain selected."));
        TableSpec table = grp.AddTable();
        table.AddColumn(10, false).AddTextBox("App name").Get(() => this._newAppName).Set(v => this._newAppName = v).Validate(() => this.ValidateNewAppName(appNames));
        // The suffix shows the chosen domain after a dot, or a placeholder while none is set, as
        // it stands when the controls are collected.
        table.AddColumn(128, true).AddLabel("." + (this.domain ?? "[domain]"), 0, false).BoldFontStyle(); // the built label spec has bold, no italic
      }
    }

    private void CollectBuildpackControls(IGroup grp)
    {
      grp.AddHorizontalDivider().Margin(new int?(18), new int?(), new int?(18), new int?());
      // Picking Default copies the default buildpack into the text, and AutoDiscovery clears it.
      // Custom keeps whatever text is there, so switching from Default to Custom starts editing
      // from the default value.
      grp.AddRadioButtonsEnum<CloudFoundrySelectAppWizardStep.BuildPackType>("Buildpack", false, null, 0).Get(() => this.buildPackType).Set(type =>
      {
        this.buildPackType = type;
        switch (this.buildPackType)
        {
          case CloudFoundrySelectAppWizardStep.BuildPackType.Default:
            this._buildpack = this.state.Buildpack.Default;
            break;
          case CloudFoundrySelectAppWizardStep.BuildPackType.AutoDiscovery:
            this._buildpack = String.Empty;
            break;
        }
      });
      // AutoDiscovery shows no text box. For Default the box is read-only, and only Custom allows
      // editing; in both cases the trimmed value must be non-empty.
      if (this.buildPackType == CloudFoundrySelectAppWizardStep.BuildPackType.AutoDiscovery)
        return;
      grp.AddTextBox("Name / Url").Get(() => this._buildpack).Set(v => this._buildpack = v).Editable(this.buildPackType == CloudFoundrySelectAppWizardStep.BuildPackType.Custom).ShowLabel(false).IndentControlMargin().Validate(() => !String.IsNullOrEmpty(this.Buildpack) ? null : Validation.BlockingError("No buildpack specified."));
    }

    /// <summary>
    /// Checks run in order on the trimmed name: existing name, empty, allowed characters, then
    /// first character. For example, 'my app' fails the character rule because of the space, while
    /// '-app' passes it but fails the last rule.
    /// </summary>
    private Validation ValidateNewAppName(List<string> appNames)
    {
      if (appNames.Contains(this.NewAppName))
        return Validation.BlockingError("An app with this name already exists.");
      if (String.IsNullOrEmpty(this.NewAppName))
        return Validation.BlockingError("No app name specified.");
      if (!Regex.IsMatch(this.NewAppName, "^[\\w-]+$"))
        return Validation.BlockingError("An app name should only contain letters, digits, minus signs, or underscores.");
      return !Regex.IsMatch(this.NewAppName, "^[\\w]") ? Validation.BlockingError("An app name should start with a letter or a digit.") : null;
    }

    public IWizardForm Next(bool skip)
    {
      this.state.OrganizationName = this.organizationName;
      this.state.SpaceName = this.spaceName;
      this.state.AppName = this.selectExistingApp ? this.existingAppName : this.NewAppName;
      this.state.IsAppNew = !this.selectExistingApp;
      // The buildpack is rebuilt from the trimmed text with the same default, so AutoDiscovery
      // stores an empty name.
      this.state.Buildpack = new CloudFoundryBuildpack(this.Buildpack, this.state.Buildpack.Default);
      if (!this.selectExistingApp)
      {
        // The connector's Create receives this zip path, and the finally block deletes the file
        // even if Create throws.
        string tempZipFileName = CloudFoundrySelectAppWizardStep.CreateTempZipFile();
        Result result;
        try
        {
          result = ProgressUtil.Do<Result>("Creating app...", () => this.connector.Create(this.state.AccountUserName, this.state.AccountPassword, this.state.ApiEndpoint, this.organizationName, this.spaceName, this.domain, this.NewAppName, this.Buildpack, tempZipFileName));
        }
        finally
        {
          File.Delete(tempZipFileName);
        }
        if (!result.Successful)
        {
          Dialogs.Info(result.ErrorMessage);
          return null;
        }
        // After a successful create, the step switches to existing-app mode with the new name. It
        // adds the app to the in-memory environment so later app lists contain it, and only then
        // clears the new-name field, because NewAppName is read up to that point.
        this.selectExistingApp = true;
        this.existingAppName = this.NewAppName;
        this.state.Environment.AddApp(this.organizationName, this.spaceName, this.NewAppName);
        this._newAppName = "";
      }
      return this.wizard.ConfigureAppStep;
    }

    /// <summary>
    /// Builds a zip holding one empty file. The extension of the temp name is replaced by .zip to
    /// form the archive path, and an empty file is created at the temp name and added to the
    /// archive. The archive is saved to the .zip path, which is returned. For example, a temp name
    /// ending in .tmp yields the same name ending in .zip.
    /// </summary>
    private static string CreateTempZipFile()
    {
      string tempFileName = PathUtil.GetTempFileName();
      string str = StringUtil.TrimEnd(tempFileName, Path.GetExtension(tempFileName), StringComparison.Ordinal) + ".zip";
      File.Create(tempFileName).Close();
      ZipFile instance = ZipUtil.CreateZipFile();
      instance.AddFile(tempFileName);
      instance.Save(str);
      return str;
    }

    private enum BuildPackType
    {
      Default,
      Custom,
      [Description("Auto discovery")] AutoDiscovery,
    }
  }
}
