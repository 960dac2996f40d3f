/*
 * Ties the Data Hub service cache to project and sign-in events. Opening a project sets it on the
 * cache and starts a refresh, and closing a project clears it. Signing out disables refresh, while
 * signing in re-enables it and refreshes. Init subscribes these handlers, disables refresh if
 * nobody is signed in yet, and starts the interval task runner, which Dispose later disposes.
 */
using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Threading;

namespace Zenranix.Modeler.Integration.View.DataHub
{
  [Service]
  public class DataHubGuiPlugin : GuiPluginBase, IDisposable
  {
    private readonly IProjectManager projectManager;
    private readonly IDataHubServiceCache dataHubServiceCache;
    private readonly IntervalTaskRunner intervalTaskRunner;
    private readonly ISignInManager signInManager;

    public override void Init()
    {
      projectManager.ProjectOpened += OnProjectOpened;
      projectManager.ProjectClosed += OnProjectClosed;

      if (!signInManager.IsUserSignedIn)
      {
        dataHubServiceCache.DisableRefresh();
      }

      signInManager.UserSignedIn += OnUserSignIn;
      signInManager.UserSignedOut += OnUserSignedOut;

      intervalTaskRunner.StartRunning();
    }

    private void OnUserSignedOut()
    {
      dataHubServiceCache.DisableRefresh();
    }

    private void OnUserSignIn()
    {
      dataHubServiceCache.EnableRefresh();
      RefreshCache();
    }

    private void RefreshCache()
    {
      // The refresh task is not awaited, so the event handlers that call this return at once.
      TaskUtil.FireAndForget(dataHubServiceCache.Refresh());
    }

    private void OnProjectClosed(IProject _, bool __)
    {
      dataHubServiceCache.ClearProject();
    }

    private void OnProjectOpened(IProject project, bool _)
    {
      dataHubServiceCache.SetProject(project);
      RefreshCache();
    }

    public void Dispose()
    {
      intervalTaskRunner?.Dispose();
    }
  }
}
