using Zenranix.Common;
using System;

namespace Zenranix.Modeler.ProjectHandling.Creators
{
    /// <summary>
    /// Identifies a template from which to create an app.
    /// </summary>
    public readonly struct AppTemplate
    {
        /// <summary>
        /// Only app store templates carry an app id and version; both may be null as passed.
        /// </summary>
        public static AppTemplate ForApp(string appId, string appZenranixVersion)
            => new AppTemplate(TemplateSource.AppStore, appId, appZenranixVersion);

        /// <summary>
        /// Disk templates carry no id or version, so AppId and AppZenranixVersion throw for them.
        /// </summary>
        public static AppTemplate FromDisk()
            => new AppTemplate(TemplateSource.FromDisk, appId: null, appZenranixVersion: null);

        /// <summary>
        /// A single shared instance, since a blank template holds no data.
        /// </summary>
        public static readonly AppTemplate Blank
            = new AppTemplate(TemplateSource.Blank, appId: null, appZenranixVersion: null);

        /// <summary>
        /// A blank app of a starting point, which runs its step once the app is made (as 073's newer AppTemplate.Blank(customAction)).
        /// </summary>
        public static AppTemplate ForStartingPoint(Action afterAppCreated)
            => new AppTemplate(TemplateSource.Blank, appId: null, appZenranixVersion: null, afterAppCreated);

        private AppTemplate(TemplateSource templateSource, [CanBeNull] string appId, [CanBeNull] string appZenranixVersion, Action afterAppCreated = null)
        {
            TemplateSource = templateSource;
            this.appId = appId;
            this.appZenranixVersion = appZenranixVersion;
            AfterAppCreated = afterAppCreated;
        }

        public TemplateSource TemplateSource { get; }

        /// <summary>
        /// What runs once the app is made and opened; only a starting point's template has it.
        /// </summary>
        public Action AfterAppCreated { get; }

        private readonly string appId;
        /// <summary>
        /// Throws InvalidOperationException unless TemplateSource is AppStore, so check the source
        /// before reading.
        /// </summary>
        public string AppId
        {
            get
            {
                if (TemplateSource != TemplateSource.AppStore)
                    throw new InvalidOperationException();
                return appId;
            }
        }
        private readonly string appZenranixVersion;
        public string AppZenranixVersion
        {
            get
            {
                if (TemplateSource != TemplateSource.AppStore)
                    throw new InvalidOperationException();
                return appZenranixVersion;
            }
        }
    }

    public enum TemplateSource
    {
        /// <summary>
        /// Blank is zero, so a default AppTemplate reads as Blank with no id or version.
        /// </summary>
        Blank = 0,
        AppStore = 1,
        FromDisk = 2,
    }
}
