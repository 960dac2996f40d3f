/*
 * Value type naming where a new app comes from: a blank start, an AppStore app with its id and
 * version, or disk. The constructor is private, so the static factories are the only way to build
 * one, and AppId and AppZenranixVersion throw InvalidOperationException unless the source is
 * AppStore.
 */
using System;

namespace Zenranix.Modeler.ProjectHandling.Creators
{
    /// <summary>
    /// Describes the source a new app is created from. AppId and AppZenranixVersion exist only for
    /// AppStore templates.
    /// </summary>
    public readonly struct AppTemplate
    {
        private readonly string appId;
        private readonly string appZenranixVersion;

        /// <summary>
        /// Blank is the only factory that passes a post-creation action and an identifier; the
        /// other sources leave both null.
        /// </summary>
        public static AppTemplate Blank(Action? customAction = null, string? identifier = null)
            => new AppTemplate(TemplateSource.Blank, null, null, customAction, identifier);

        /// <summary>
        /// The only factory that sets AppId and AppZenranixVersion.
        /// </summary>
        public static AppTemplate ForApp(string appId, string appZenranixVersion)
            => new AppTemplate(TemplateSource.AppStore, appId, appZenranixVersion);

        public static AppTemplate FromDisk()
            => new AppTemplate(TemplateSource.FromDisk);

        private AppTemplate(TemplateSource templateSource, string? appId = null, string? appZenranixVersion = null, Action? afterAppCreated = null, string? identifier = null)
        {
            this.TemplateSource = templateSource;

            this.appId = appId;
            this.appZenranixVersion = appZenranixVersion;
            this.AfterAppCreated = afterAppCreated;
            this.Identifier = identifier;
        }

        public TemplateSource TemplateSource { get; }

        public string AppId
        {
            get
            {
                if (this.TemplateSource != TemplateSource.AppStore)
                {
                    throw new InvalidOperationException();
                }
                // The null-forgiving operator relies on the AppStore source only coming from
                // ForApp, which stores whatever id it was given.
                return this.appId!;
            }
        }

        /// <summary>
        /// Stored for the caller to run after the app exists; nothing in this struct invokes it.
        /// </summary>
        public Action? AfterAppCreated { get; }

        public string AppZenranixVersion
        {
            get
            {
                if (this.TemplateSource != TemplateSource.AppStore)
                {
                    throw new InvalidOperationException();
                }
                return this.appZenranixVersion!;
            }
        }

        public string? Identifier { get; }
    }
}
