/*
 * Creates a project from an app store app identified by its app id.
 */
using Zenranix.Modeler.AppStoreConnector.Proxies;
using System;

namespace Zenranix.Modeler.ProjectHandling.Creators
{
    public interface IAppStoreProjectCreator
    {
        void CreateAppStoreProject(string appId);

        /// <summary>
        /// Overload that takes a callback mapping an MxApp to AppSettings, and a title for the
        /// process.
        /// </summary>
        void CreateAppStoreProject(string appId, Func<MxApp, AppSettings> getSettings, string processTitle);
    }
}
