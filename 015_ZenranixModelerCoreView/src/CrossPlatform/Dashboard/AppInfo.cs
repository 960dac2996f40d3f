/*
 * Identifies an app either by a local project file path or by a Sprintr project id, and each
 * static factory sets exactly one of the two. Reading the accessor for the other kind throws
 * InvalidOperationException, so callers check IsLocal first, as the dashboard's activation handler
 * does.
 */
using System;

namespace Zenranix.Modeler.Core.View.CrossPlatform.Dashboard
{
  public class AppInfo
  {
    private readonly bool isLocal;
    private readonly string projectFilePath;
    private readonly string sprintrProjectId;

    private AppInfo(bool isLocal, string projectFilePath, string sprintrProjectId)
    {
      this.isLocal = isLocal;
      this.projectFilePath = projectFilePath;
      this.sprintrProjectId = sprintrProjectId;
    }

    public bool IsLocal
    {
      get
      {
        return this.isLocal;
      }
    }

    public string ProjectFilePath
    {
      get
      {
        if (!this.IsLocal)
          throw new InvalidOperationException();
        return this.projectFilePath;
      }
    }

    public string SprintrProjectId
    {
      get
      {
        if (this.IsLocal)
          throw new InvalidOperationException();
        return this.sprintrProjectId;
      }
    }

    /// <summary>
    /// The path is stored as given, including null; only the id is left unset.
    /// </summary>
    public static AppInfo LocalApp(string projectFilePath)
    {
      return new AppInfo(true, projectFilePath, null);
    }

    public static AppInfo SprintrApp(string sprintrProjectId)
    {
      return new AppInfo(false, null, sprintrProjectId);
    }
  }
}
