/*
 * Fetches the cloud app for a project on a background executor and caches it in App, then calls
 * the caller's callback. A user who is not signed in or a project without a Sprintr ID yields
 * null, which is stored like any other result and so clears App. If retrieval throws, the failure
 * handler does nothing: App keeps its earlier value and the callback is not called.
 */
using Zenranix.Modeler.CloudConnector;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Sprintr.Api;
using Zenranix.Modeler.UserManagement;
using System;

#nullable disable
namespace Zenranix.Modeler.Deployment.Cloud
{
  internal class ProjectCloudInfo
  {
    private readonly ISignInManager signInManager;
    private readonly ICloudConnector cloudConnector;
    private readonly ISprintrProjectManager sprintrProjectManager;
    private readonly IBackgroundExecutor backgroundExecutor;
    private readonly IProject project;
    private IApp app;

    public ProjectCloudInfo(
      ISignInManager signInManager,
      ICloudConnector cloudConnector,
      ISprintrProjectManager sprintrProjectManager,
      IBackgroundExecutor backgroundExecutor,
      IProject project)
    {
      this.signInManager = signInManager;
      this.cloudConnector = cloudConnector;
      this.sprintrProjectManager = sprintrProjectManager;
      this.backgroundExecutor = backgroundExecutor;
      this.project = project;
    }

    public IApp App => this.app;

    public void BeginRetrieveApp(Action callback)
    {
      this.backgroundExecutor.Execute<IApp>(new Func<IApp>(this.RetrieveApp), theApp => this.OnRetrieveAppCompleted(theApp, callback), new Action<Exception>(this.OnRetrieveAppFailed));
    }

    private IApp RetrieveApp()
    {
      if (!this.signInManager.IsUserSignedIn)
        return null;
      string sprintrProjectId = this.sprintrProjectManager.GetSprintrProjectID(this.project.FilePath);
      if (string.IsNullOrEmpty(sprintrProjectId))
        return null;
      // Runs on the background thread; the value goes to OnRetrieveAppCompleted, not straight to
      // the field.
      return this.cloudConnector.GetApp(sprintrProjectId);
    }

    private void OnRetrieveAppCompleted(IApp theApp, Action callback)
    {
      this.app = theApp;
      callback();
    }

    private void OnRetrieveAppFailed(Exception exception)
    {
    }
  }
}
