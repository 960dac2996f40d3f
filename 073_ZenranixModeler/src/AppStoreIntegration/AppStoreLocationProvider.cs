/*
 * Derives the app store's Modeler download link from the AppStore configuration setting.
 */
using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.AppStoreIntegration
{
    [Service]
    public class AppStoreLocationProvider : IAppStoreLocationProvider
    {
        private readonly IConfigurationProvider _configurationProvider;

        public AppStoreLocationProvider(IConfigurationProvider configurationProvider)
        {
            _configurationProvider = configurationProvider;
        }

        private string AppStoreLocation
        {
            get
            {
                var setting = ObjectUtil.ThrowIfNull(_configurationProvider.GetSetting("AppStore"));
                // Keeps everything up to and including the slash before ws, e.g. "a/b/ws/c" yields
                // "a/b/"; if "/ws/" is absent, IndexOf gives -1 and the result is empty.
                return setting.Substring(0, setting.IndexOf("/ws/", StringComparison.Ordinal) + 1);
            }
        }

        public string AppStoreDownloadLocationModeler => Zenranix.Modeler.Utility.StringUtil.EnsureEndsWith(AppStoreLocation, "/") + "link/modeler";
    }
}
