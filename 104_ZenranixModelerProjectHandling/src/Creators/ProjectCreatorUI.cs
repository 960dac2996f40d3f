/*
 * Runs the user-facing steps of creating a project from a template. An app store template that
 * needs a newer Modeler stops the flow with a dialog that offers the download page. Otherwise an
 * AppSettingsDialog is shown, and the template and chosen settings go to the injected project
 * creator only if the dialog returns true. Creation failures wrapped in ProjectCreationException
 * are reported through dialogs rather than rethrown, and the message shown depends on the type of
 * the inner exception.
 */
using System;
using Zenranix.Modeler.AppStoreIntegration;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Sprintr;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.Utility.Help;

namespace Zenranix.Modeler.ProjectHandling.Creators
{
  [Service]
  internal class ProjectCreatorUI : IProjectCreatorUI
  {
    private readonly IAppStoreDataManagerFactory appStoreDataManagerFactory;
    private readonly IModelerVersionProvider modelerVersionProvider;
    private readonly IUrlOpener urlOpener;
    private readonly IHelpPageOpener helpPageOpener;
    private readonly IModelerSettingsManager modelerSettingsManager;
    private readonly IDevSettingsProvider devSettingsProvider;
    private readonly IProjectDirectoryFormPartFactory projectDirectoryFormPartFactory;
    private readonly IProjectCreator projectCreator;
    private readonly IDialogs dialogs;

    public ProjectCreatorUI([NotNull] IAppStoreDataManagerFactory appStoreDataManagerFactory, 
      [NotNull] IModelerVersionProvider modelerVersionProvider, [NotNull] IUrlOpener urlOpener, [NotNull] IHelpPageOpener helpPageOpener, 
      [NotNull] IModelerSettingsManager modelerSettingsManager, [NotNull] IDevSettingsProvider devSettingsProvider, 
      [NotNull] IProjectDirectoryFormPartFactory projectDirectoryFormPartFactory, [NotNull] IProjectCreator projectCreator,
      [NotNull] IDialogs dialogs)
    {
      if (appStoreDataManagerFactory == null)
      {
        throw new ArgumentNullException(nameof(appStoreDataManagerFactory));
      }
      if (modelerVersionProvider == null)
      {
        throw new ArgumentNullException(nameof(modelerVersionProvider));
      }
      if (urlOpener == null)
      {
        throw new ArgumentNullException(nameof(urlOpener));
      }
      if (helpPageOpener == null)
      {
        throw new ArgumentNullException(nameof(helpPageOpener));
      }
      if (modelerSettingsManager == null)
      {
        throw new ArgumentNullException(nameof(modelerSettingsManager));
      }
      if (devSettingsProvider == null)
      {
        throw new ArgumentNullException(nameof(devSettingsProvider));
      }
      if (projectDirectoryFormPartFactory == null)
      {
        throw new ArgumentNullException(nameof(projectDirectoryFormPartFactory));
      }
      if (projectCreator == null)
      {
        throw new ArgumentNullException(nameof(projectCreator));
      }
      if (dialogs == null)
      {
        throw new ArgumentNullException(nameof(dialogs));
      }

      this.appStoreDataManagerFactory = appStoreDataManagerFactory;
      this.modelerVersionProvider = modelerVersionProvider;
      this.urlOpener = urlOpener;
      this.helpPageOpener = helpPageOpener;
      this.modelerSettingsManager = modelerSettingsManager;
      this.devSettingsProvider = devSettingsProvider;
      this.projectDirectoryFormPartFactory = projectDirectoryFormPartFactory;
      this.projectCreator = projectCreator;
      this.dialogs = dialogs;
    }

    public void CreateProject(AppTemplate template)
    {
      // The version check applies only to app store templates; templates from other sources go
      // straight to the settings dialog.
      if (template.TemplateSource == TemplateSource.AppStore && modelerVersionProvider.IsTooNew(template.AppZenranixVersion))
      {
        ShowDownloadLatestModelerDialog(template);
        return;
      }
      
      // A new dialog is built on every call, so each creation starts from default settings.
      var appSettingsDialog = new AppSettingsDialog(helpPageOpener, projectDirectoryFormPartFactory, modelerSettingsManager, devSettingsProvider);
      
      // A false result, such as a cancel, ends the flow without creating anything.
      if (!FormSpecUtil.ShowDialog(appSettingsDialog))
      {
        return;
      }

      // The filters are tried in order. An authentication failure gets a fixed access message. A
      // connector failure shows the inner exception's message and full text. Any other
      // ProjectCreationException shows its own message and text. Exceptions of other types
      // propagate to the caller.
      try
      {
        projectCreator.CreateProject(template, appSettingsDialog.AppSettings);
      }
      catch (ProjectCreationException e) when (e.InnerException is SprintrAuthenticationException)
      {
        // The text is fixed, and no exception details are passed to the dialog.
        dialogs.Info($"It appears that you do not have access to the Zenranix Platform online services." + Environment.NewLine
                     + Environment.NewLine +
                     $"Note: if you changed your password recently, please sign out, sign in with the new password and retry this operation.");
      }
      catch (ProjectCreationException e) when (e.InnerException is SprintrConnectorException)
      {
        // Uses the inner exception's message and text, not those of the wrapper.
        dialogs.Info(e.InnerException.Message, e.InnerException.ToString());
      }
      catch (ProjectCreationException e)
      {
        dialogs.Info(e.Message, e.ToString());
      }
    }

    private void ShowDownloadLatestModelerDialog(AppTemplate template)
    {
      // Puts the template's version in the message so the user can compare it with the running
      // Modeler.
      var message = $"This App starting point was created with version {template.AppZenranixVersion} of the Modeler, " +
                    $"which is newer than the Modeler version you are currently using.{Environment.NewLine}{Environment.NewLine}" +
                    "If you want to create a new App using this starting point, we recommend that you download the latest Modeler version.";
      // The labelled action is wired to OpenLatestModelerDownloadPage.
      dialogs.Info(message, "Download the latest Modeler", OpenLatestModelerDownloadPage);
    }

    /// <summary>
    /// Creates an app store data manager only to read its location; the scheme, host and port come
    /// from that location, the path becomes /link/modeler, and the URL is then opened with the
    /// Modeler query.
    /// </summary>
    private void OpenLatestModelerDownloadPage()
    {
      // The download page lives on the app store host; only the path is replaced.
      var builder = new UriBuilder(appStoreDataManagerFactory.Create().AppStoreLocation) { Path = "/link/modeler" };
      urlOpener.OpenUrlWithModelerQuery(builder.Uri.ToString());
    }
  }
}
