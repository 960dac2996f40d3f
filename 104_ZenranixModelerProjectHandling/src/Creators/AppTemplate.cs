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

        private AppTemplate(TemplateSource templateSource, [CanBeNull] string appId, [CanBeNull] string appZenranixVersion)
        {
            TemplateSource = templateSource;
            this.appId = appId;
            this.appZenranixVersion = appZenranixVersion;
        }

        public TemplateSource TemplateSource { get; }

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
