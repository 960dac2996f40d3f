/*
 * Downloads a marketplace package into a fresh temporary folder and checks whether the marketplace
 * can be reached. Both requests send the password from the user's stored credentials as a bearer
 * token. DownloadApp runs its async work on the thread pool and blocks for the result; it returns
 * the file path on success and otherwise logs and rethrows. The caller owns the returned file and
 * its folder, and the endpoints come from IMarketplaceSettings.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Authentication;
using System.Threading.Tasks;
using Zenranix.Modeler.Marketplace.Settings;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.Modeler.Marketplace.Utils;

[Export(typeof(IHttpUtils))]
public class HttpUtils : IHttpUtils
{
    private IHttpClientService _httpClientService;
    private IUserAuthenticationService _userAuthenticationService;
    private IMarketplaceSettings _marketplaceSettings;
    private ILogService _logService;

    [ImportingConstructor]
    public HttpUtils(IHttpClientService httpClientService, IUserAuthenticationService userAuthenticationService,
        IMarketplaceSettings marketplaceSettings, ILogService logService)
    {
        _httpClientService = httpClientService;
        _userAuthenticationService = userAuthenticationService;
        _marketplaceSettings = marketplaceSettings;
        _logService = logService;
    }

    /// <summary>
    /// Either returns (true, path) or throws, so the tuple never reports false; for appFileName
    /// pkg.mpk the file is &lt;temp&gt;\&lt;random name&gt;\pkg.mpk.
    /// </summary>
    public (bool IsSuccess, string FilePath) DownloadApp(string downloadId, string appFileName)
    {
        // Path.GetRandomFileName gives a new name on each call, so each download gets its own
        // folder.
        var tempDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        try
        {
            // The async body runs on the thread pool, so its awaits do not need the calling thread
            // that GetResult blocks; GetResult rethrows the original exception, so the catch
            // blocks below see its real type.
            return Task.Run(async () =>
            {
                // Validated before the folder is created, so a bad name throws IOException without
                // leaving a folder behind.
                var filePath = CombineWithinDirectory(tempDir, appFileName);
                Directory.CreateDirectory(tempDir);
                // Opened before the credential check, and the finally block below disposes it on
                // every path.
                var targetFileStream = File.OpenWrite(filePath);

                try
                {
                    var credentials = await _userAuthenticationService.TryRetrieveCredentialsAsync();
                    if (credentials == null)
                    {
                        _logService.Error("This feature requires the user to be Logged In.");
                        // Reaches the general catch, which logs and rethrows it; the temp folder
                        // is not deleted on this path.
                        throw new AuthenticationException();
                    }

                    _logService.Info("Downloading module package...");
                    // Plain concatenation, so the AppStorePackages value supplies the separator
                    // before "version/"; with downloadId 42 the tail is
                    // version/42/download?Source=Marketplace-In-IDE.
                    var packageDownloadUrl = _marketplaceSettings.AppStorePackages + "version/" +
                        downloadId + "/download?Source=Marketplace-In-IDE";

                    var passwordString =
                        StringUtils.ToUnsecureString(credentials.Value.Password);

                    using var request = new HttpRequestMessage(HttpMethod.Get, packageDownloadUrl);
                    request.Headers.Add("Authorization", "Bearer " + passwordString);

                    using var httpClient = _httpClientService.CreateHttpClient();

                    using var response =
                        await httpClient.SendAsync(request);
                    // A non-success status throws HttpRequestException here, and the first catch
                    // handles it by deleting the temp folder.
                    response.EnsureSuccessStatusCode();

                    using var sourceFileStream = await response.Content.ReadAsStreamAsync();
                    await sourceFileStream.CopyToAsync(targetFileStream);

                    return (true, filePath);
                }

                finally
                {
                    await targetFileStream.DisposeAsync();
                }
            }).GetAwaiter().GetResult();
        }
        catch (HttpRequestException e)
        {
            // A failed cleanup only logs a warning, so the HTTP error is still rethrown.
            try
            {
                Directory.Delete(tempDir, true);
            }
            catch
            {
                _logService.Warn($"The temp directory {tempDir} could not be deleted.");
            }


            var newLine = Environment.NewLine;
            _logService.Error($"Http request failed.{newLine} Reason:{newLine}{e.Message}{newLine}");
            throw;
        }
        catch (IOException e)
        {
            var newLine = Environment.NewLine;
            _logService.Error($"I/O operation failed.{newLine} Reason:{newLine}{e.Message}{newLine}");
            throw;
        }
        catch (Exception e)
        {
            _logService.Error(e.Message, e);
            throw;
        }
    }

    private static string CombineWithinDirectory(string baseDir, string fileName)
    {
        var basePath = Path.GetFullPath(baseDir);
        var fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));
        var relative = Path.GetRelativePath(basePath, fullPath);
        if (relative == "." || relative == ".." || Path.IsPathRooted(relative) ||
            relative.StartsWith(".." + Path.DirectorySeparatorChar) ||
            relative.StartsWith(".." + Path.AltDirectorySeparatorChar))
        {
            throw new IOException($"The file name '{fileName}' does not resolve to a location inside the target directory.");
        }

        return Path.Combine(baseDir, fileName);
    }

    /// <summary>
    /// Returns true only for a success status from MarketplaceUrl within 10 seconds; timeouts,
    /// network errors and any other exception give false.
    /// </summary>
    public bool CheckMarketplaceAvailable(SecureString securePassword)
    {
        _logService.Info("Checking Marketplace availability...");
        var packageDownloadUrl = _marketplaceSettings.MarketplaceUrl;

        var passwordString =
            StringUtils.ToUnsecureString(securePassword);

        using var request = new HttpRequestMessage(HttpMethod.Get, packageDownloadUrl);
        request.Headers.Add("Authorization", "Bearer " + passwordString);

        using var httpClient = _httpClientService.CreateHttpClient();
        httpClient.Timeout = TimeSpan.FromSeconds(10);

        try
        {
            using var response = httpClient.SendAsync(request).ConfigureAwait(false).GetAwaiter()
                .GetResult();

            return response.IsSuccessStatusCode;
        }
        catch
        {
            return false;
        }
    }
}
