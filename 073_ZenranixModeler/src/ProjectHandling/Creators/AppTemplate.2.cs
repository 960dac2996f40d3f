/*
 * Describes the template a new project starts from: blank, read from disk, or an app store entry,
 * which alone carries an app ID and version.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.ProjectHandling.Creators;

namespace Zenranix.Modeler.ProjectHandling.Creators; 


public readonly struct AppTemplate {
    public static readonly AppTemplate Blank = new AppTemplate(TemplateSource.Blank, null, null);

    private readonly string appId, appZenranixVersion;

    public static AppTemplate ForApp(string appId, string appZenranixVersion) =>
        new AppTemplate(TemplateSource.AppStore, appId, appZenranixVersion);

    public static AppTemplate FromDisk() =>
        new AppTemplate(TemplateSource.FromDisk, null, null);

    private AppTemplate(TemplateSource templateSource, [CanBeNull] string appId, [CanBeNull]string appZenranixVersion) {
        TemplateSource = templateSource;

        this.appId = appId;
        this.appZenranixVersion = appZenranixVersion;
    }

    public TemplateSource TemplateSource { get; }

    /// <summary>
    /// Both app accessors throw InvalidOperationException for any source other than AppStore, so
    /// callers must check TemplateSource first; Blank and FromDisk hold null for them.
    /// </summary>
    public string AppId => TemplateSource == TemplateSource.AppStore ? appId : throw new System.InvalidOperationException();
    
    public string AppZenranixVersion => TemplateSource == TemplateSource.AppStore ? appZenranixVersion : throw new System.InvalidOperationException();
}
