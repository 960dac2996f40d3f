using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.AppStoreConnector.PackagesApi;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Rest;
using Version = System.Version;

namespace Zenranix.Modeler.AppStoreIntegration
{
    /// <summary>
    /// Checks whether a marketplace package can be brought into the Modeler, downloads it to a temp
    /// file and passes it to the first registered handler whose HandledType matches the package
    /// type.
    /// </summary>
    [Service]
    public class AppStoreAppImporter : IAppStoreAppImporter
    {
        private readonly IEnumerable<IAppStoreTypeHandler> handlers;
        private readonly IAppStoreDataManagerFactory appStoreDataManagerFactory;
        private readonly IModelerVersionProvider modelerVersionProvider;
        private readonly IProjectManager projectManager;

        public AppStoreAppImporter(IEnumerable<IAppStoreTypeHandler> handlers,
            IAppStoreDataManagerFactory appStoreDataManagerFactory,
            IModelerVersionProvider modelerVersionProvider, IProjectManager projectManager)
        {
            this.handlers = handlers;
            this.appStoreDataManagerFactory = appStoreDataManagerFactory;
            this.modelerVersionProvider = modelerVersionProvider;
            this.projectManager = projectManager;
        }

        public bool IsAppSupported(HandlerInfo info)
        {
            return info.Type != AppType.Unsupported;
        }

        /// <summary>
        /// Check that the version of the Modeler is supported by the App
        /// </summary>
        /// <returns>A failure, if this app is not valid in this version and shouldn't be imported.</returns>
        public Result IsAppCompatible(HandlerInfo info)
        {
            // Only template projects and snippets carry a framework version that is checked; every
            // other type passes this step.
            if (info.Type == AppType.TemplateProject || info.Type == AppType.Snippet)
            {
                var result = modelerVersionProvider.CheckProjectVersion(info.FrameworkVersion);
                if (result.Failed)
                {
                    return Result.Failure(info.Type + " '" + info.Name + "' cannot be downloaded, because " + result.ErrorMessage);
                }
            }

            return Result.Success();
        }

        /// <summary>
        /// Check if the app can be imported into the current project.
        /// 
        /// In case the TemplateProject, no project needs to be open because there is no project to import into.
        /// </summary>
        /// <returns>A failure, if requirements for this app are not met and it shouldn't be imported.</returns>
        public Result CanImportApp(HandlerInfo info)
        {
            // The version check runs first, so an incompatible template project is rejected even
            // though it needs no open project.
            var result = IsAppCompatible(info);
            if (!result.Successful)
            {
                return result;
            }

            if (info.Type == AppType.TemplateProject)
            {
                // a template project can be opened in the studio, the user does not need to have the project already open
                return Result.Success();
            }

            if (projectManager.Project == null)
            {
                return Result.Failure("Please open the project in which you want to import the app first.");
            }

            return Result.Success();
        }

        public Task<Result> DownloadAppAsync(HandlerInfo info)
        {
            // Overwrites info.FilePath with a new temp path; the download and the later handler
            // both read the file from there.
            info.FilePath = PathUtil.GetTempFileName();
            var dataManager = appStoreDataManagerFactory.Create();
            return dataManager.DownloadAsync(info.DownloadId, info.FilePath);
        }

        public Result<bool> ImportApp(HandlerInfo info)
        {
            // If several handlers report the same type, the first one in the injected sequence
            // wins.
            var handler = handlers.FirstOrDefault(h => h.HandledType == info.Type);
            if (handler == null)
            {
                return Result.Failure<bool>("Packages of type '" + EnumUtil.GetCaption(info.Type) + "' are not supported.");
            }
            // May be null for a template project, because CanImportApp lets that type through
            // without an open project.
            var project = projectManager.Project;
            // The handler's own bool result is wrapped in a success; a failure is returned only
            // when no handler matches.
            return Result.Success(handler.Handle(project, info));
        }
    }

    [Service]
    internal class AppStoreClientFactory : IAppStoreClientFactory
    {
        private readonly IModelerVersionProvider modelerVersionProvider;
        private readonly ISignInManager signInManager;
        private readonly IConfigurationProvider configurationProvider;
        private readonly IProxyAwareHttpClientFactory proxyAwareHttpClientFactory;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IFileSystem fileSystem;
        private readonly Zenranix.Modeler.Utility.Network.IHttpClientFactory httpClientFactory;
        private readonly IWebProxyManager webProxyManager;

        public AppStoreClientFactory(IModelerVersionProvider modelerVersionProvider, ISignInManager signInManager, IConfigurationProvider configurationProvider, IProxyAwareHttpClientFactory proxyAwareHttpClientFactory, IModelerSettingsManager modelerSettingsManager, IFileSystem fileSystem,
            Zenranix.Modeler.Utility.Network.IHttpClientFactory httpClientFactory, IWebProxyManager webProxyManager)
        {
            this.httpClientFactory = httpClientFactory;
            this.webProxyManager = webProxyManager;
            this.modelerVersionProvider = modelerVersionProvider;
            this.signInManager = signInManager;
            this.configurationProvider = configurationProvider;
            this.proxyAwareHttpClientFactory = proxyAwareHttpClientFactory;
            this.modelerSettingsManager = modelerSettingsManager;
            this.fileSystem = fileSystem;
        }

        /// <summary>
        /// Throws instead of returning a failure, so callers must check sign-in before asking for a
        /// client.
        /// </summary>
        public IAppStoreClient Create()
        {
            if (!signInManager.IsUserSignedIn)
            {
                throw new InvalidOperationException("The user is not signed in.");
            }

            var serviceName = configurationProvider.GetSetting("AppStorePackages");

            var modelerSettings = modelerSettingsManager.Settings;
            // The proxy password is stored encrypted in the settings and is only decrypted here,
            // into a SecureString.
            var proxySettings = new ProxySettings(modelerSettings.ProxyUserName, CredentialProtection.DecryptToSecureString(modelerSettings.EncryptedProxyPassword));

            return new AppStoreClient(serviceName, modelerVersionProvider.GetModelerUserAgent(), proxySettings, proxyAwareHttpClientFactory, fileSystem, signInManager.RetrieveAccessToken().ValueOrDefault());
        }

        /// <summary>
        /// Like Create, for the second packages API; throws when the user is not signed in.
        /// </summary>
        public IAppStoreV2Client CreateV2()
        {
            if (!signInManager.IsUserSignedIn)
            {
                throw new InvalidOperationException("The user is not signed in.");
            }

            var modelerSettings = modelerSettingsManager.Settings;
            var proxySettings = new ProxySettings(modelerSettings.ProxyUserName, CredentialProtection.DecryptToSecureString(modelerSettings.EncryptedProxyPassword));

            return new AppStoreV2Client(configurationProvider.GetSetting("AppStorePackages"), modelerVersionProvider.GetModelerUserAgent(),
                signInManager.RetrieveAccessToken().ValueOrDefault(), proxySettings, proxyAwareHttpClientFactory, fileSystem);
        }

        /// <summary>
        /// The app template API: its base address is its own setting, and it is told the API
        /// version and the first three parts of this modeler's version.
        /// </summary>
        public IAppStoreV3Client CreateV3()
        {
            if (!signInManager.IsUserSignedIn)
            {
                throw new InvalidOperationException("The user is not signed in.");
            }

            const string studioProApiVersion = "10.21.0";
            var modelerBuild = modelerVersionProvider.GetNumericVersion().ToString(3);
            var modelerSettings = modelerSettingsManager.Settings;
            var proxySettings = new ProxySettings(modelerSettings.ProxyUserName, CredentialProtection.DecryptToSecureString(modelerSettings.EncryptedProxyPassword));

            return new AppStoreV3Client(configurationProvider.GetSetting("AppTemplate"), modelerVersionProvider.GetModelerUserAgent(),
                studioProApiVersion, modelerBuild, signInManager.RetrieveAccessToken().ValueOrDefault(), proxySettings, proxyAwareHttpClientFactory);
        }
    }

    [Service]
    public class AppStoreDataManagerFactory : IAppStoreDataManagerFactory
    {
        private readonly IAppStoreUserProvider appStoreUserProvider;
        private readonly IAppStoreClientFactory appStoreClientFactory;
        private readonly string serviceName;
        private readonly Version numericVersion;

        public AppStoreDataManagerFactory(IAppStoreUserProvider appStoreUserProvider, IEnvironmentProvider environmentProvider, IModelerVersionProvider modelerVersionProvider, IAppStoreClientFactory appStoreClientFactory)
        {
            this.appStoreUserProvider = appStoreUserProvider;
            this.appStoreClientFactory = appStoreClientFactory;
            // The service name is tied to the environment at construction, so one factory always
            // talks to the same environment.
            this.serviceName = "AppStore" + environmentProvider.DtapEnvironment;
            this.numericVersion = modelerVersionProvider.GetNumericVersion();
        }

        /// <summary>
        /// The default page size of 5 applies whenever a caller does not pass its own.
        /// </summary>
        public AppStoreDataManager Create(int pageSize = 5)
        {
            return new AppStoreDataManager(this.appStoreClientFactory, this.appStoreUserProvider.GetAppStoreUser, this.numericVersion, this.serviceName, pageSize);
        }
    }

    /// <summary>
    /// Drives the interactive flow: support check, sign-in, import check, download with a progress
    /// dialog, import, then temp file cleanup.
    /// </summary>
    public class AppStoreDownloader
    {
        private readonly ISignInManager signInManager;
        private readonly IAppStoreAppImporter appStoreAppImporter;
        private readonly AppStoreDataManager dataManager;

        public AppStoreDownloader(IAppStoreAppImporter appStoreAppImporter, AppStoreDataManager dataManager, ISignInManager signInManager)
        {
            this.appStoreAppImporter = appStoreAppImporter;
            this.dataManager = dataManager;
            this.signInManager = signInManager;
        }

        public void DownloadAndImport(HandlerInfo info)
        {
            // Unsupported packages are reported before sign-in, so the user is not asked to sign
            // in for nothing.
            if (info.Type == AppType.Unsupported)
            {
                Dialogs.Info("The selected App is not supported by this version of Zenranix Studio Pro.");
                return;
            }
            // A false result from SignIn ends the flow silently; nothing is shown to the user.
            if (!this.signInManager.SignIn())
            {
                return;
            }
            var canImportApp = this.appStoreAppImporter.CanImportApp(info);
            if (canImportApp.Successful)
            {
                // The path is kept in a local as well as on info, so the finally block deletes the
                // file created here even if a handler changes info.FilePath.
                var downloadTempPath = PathUtil.GetTempFileName();
                info.FilePath = downloadTempPath;
                try
                {
                    // The download runs inside ProgressUtil.Do, so the user sees progress while it
                    // works.
                    var result = ProgressUtil.Do("Downloading '" + info.Name + "'...", () => UglyDownload(info));
                    if (result.Successful)
                    {
                        // The bool returned by ImportApp is ignored, so a handler that reports
                        // failure leaves no message here.
                        this.appStoreAppImporter.ImportApp(info);
                    }
                    else
                    {
                        Dialogs.Error(result.ErrorMessage);
                    }
                }
                finally
                {
                    // A handler can set PreserveFile to keep the downloaded file; otherwise it is
                    // deleted even if the download or import throws.
                    if (!info.PreserveFile)
                    {
                        File.Delete(downloadTempPath);
                    }
                }
            }
            else
            {
                Dialogs.Info(canImportApp.ErrorMessage);
            }
        }

        private Result UglyDownload(HandlerInfo info)
        {
            // When no user name can be retrieved, null is passed on as the user name.
            var getDownloadUrlResult = GetDownloadUrl(info.DownloadId, this.signInManager.RetrieveUserName().ValueOrDefault());
            if (getDownloadUrlResult.Failed)
            {
                return getDownloadUrlResult.WithoutValue();
            }

            var downloadUrl = getDownloadUrlResult.Value;

            // For solutions and starter apps only the URL text is written to the file; it is not
            // downloaded.
            if (info.Type == AppType.Solution || info.Type == AppType.StarterApp)
            {
                File.WriteAllText(info.FilePath, downloadUrl);
                return Result.Success();
            }

            // File.OpenWrite does not truncate, so bytes from a longer earlier file at the same
            // path would remain after the new content.
            using (var fileStream = File.OpenWrite(info.FilePath))
            {
                return DownloadFile(downloadUrl, fileStream);
            }
        }

        /// <summary>
        /// Every exception from the marketplace is logged and turned into a generic failure for the
        /// user.
        /// </summary>
        private Result<string> GetDownloadUrl(string versionId, string userName)
        {
            try
            {
                return Result.Success(dataManager.GetDownloadUrl(versionId, userName));
            }
            catch (Exception exception)
            {
                LoggerUtil.ErrorException(LogManager.GetCurrentClassLogger(), "Error while communicating with Marketplace.", exception);
                return Result.Failure<string>("An error occurred while connecting to the Marketplace. Please try again later.");
            }
        }

        private static Result DownloadFile(string uri, Stream dstStream)
        {
            try
            {
                // This is a plain request with a fixed user agent, not the proxy-aware client used
                // by AppStoreClientFactory.
                var downloadRequest = (HttpWebRequest)WebRequest.Create(uri);
                downloadRequest.Method = "GET";
                downloadRequest.UserAgent = "modeler";
                using (var responseStream = ((HttpWebResponse)downloadRequest.GetResponse()).GetResponseStream())
                {
                    CopyStream(responseStream, dstStream);
                }
                return Result.Success();
            }
            catch (WebException e)
            {
                // The service answers with the non-standard status 560 when the user may not
                // download, which gets its own message.
                if (e.Response is HttpWebResponse httpWebResponse && (int)httpWebResponse.StatusCode == 560)
                {
                    return Result.Failure("You are currently not authorized to download apps from the Marketplace. Please contact support@vendor.example to request access.");
                }
                return Result.Failure("A network error occurred while downloading the app from the Marketplace.").WithException(e);
            }
            catch (IOException e)
            {
                return Result.Failure("A network error occurred while downloading the app from the Marketplace.").WithException(e);
            }
        }

        /// <summary>
        /// Copies in 32 KB chunks until Read returns 0, the end of the stream.
        /// </summary>
        private static void CopyStream(Stream input, Stream output)
        {
            var buffer = new byte[32768];
            while (true)
            {
                var read = input.Read(buffer, 0, buffer.Length);
                if (read <= 0)
                {
                    return;
                }
                output.Write(buffer, 0, read);
            }
        }
    }

    [Service]
    internal class AppStoreUserProvider : IAppStoreUserProvider
    {
        private readonly ISignInManager signInManager;

        public AppStoreUserProvider(ISignInManager signInManager)
        {
            this.signInManager = signInManager;
        }

        /// <summary>
        /// Returns a user only when the user is signed in and both a user name and an access token
        /// can be retrieved; otherwise it returns None.
        /// </summary>
        public Option<AppStoreUser> GetAppStoreUser()
        {
            if (!signInManager.IsUserSignedIn)
            {
                return Option.None;
            }

            var userName = signInManager.RetrieveUserName();
            var token = signInManager.RetrieveAccessToken();

            if (!userName.HasValue || !token.HasValue)
            {
                return Option.None;
            }

            return Option.Some(new AppStoreUser(userName.Value, token.Value));
        }
    }

    [Service]
    public class AppTemplateProviderFactory : IAppTemplateProviderFactory
    {
        private readonly IAppStoreClientFactory appStoreClientFactory;

        public AppTemplateProviderFactory(IAppStoreClientFactory appStoreClientFactory)
        {
            this.appStoreClientFactory = appStoreClientFactory;
        }

        public AppTemplateProvider Create()
        {
            // The built provider (067) asks the client factory for its clients on each call, so the
            // signed-in user is looked up again each time.
            return new AppTemplateProvider(this.appStoreClientFactory);
        }
    }
}
