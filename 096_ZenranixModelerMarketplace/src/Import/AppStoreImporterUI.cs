/*
 * Downloads a marketplace package and imports it into the open app as a module, project or widget,
 * and reports the outcome to the user in message boxes. DownloadAndImportApp first checks that the
 * type is supported and the framework is compatible. It then runs a two-step background job whose
 * closures share filePath and errorOut: the download step sets the temporary file path and the
 * import step reads it. ImportApp dispatches on AppType, and a widget gets an appstore.id entry
 * before it is copied into the app's widgets folder. The temporary folder is removed after the
 * job, and a confirmation on success says where the content appears.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using Zenranix.Modeler.Marketplace.Utils;
using Zenranix.StudioPro.ExtensionsAPI.BackgroundJobs;
using Zenranix.StudioPro.ExtensionsAPI.Localization;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.Modeler.Marketplace.Import;

public interface IAppStoreImporterUI
{
    /// <summary>
    /// Returns true only when validation, download and import all succeed; when it returns false, a
    /// warning may or may not already have been shown.
    /// </summary>
    bool DownloadAndImportApp(IModel currentApp, AppType appType, string appZenranixVersion, string name,
        string appFileName, string versionId, string version, string packageId);
}

[Export(typeof(IAppStoreImporterUI))]
public class AppStoreImporterUI : IAppStoreImporterUI
{
    private IAppService _appService;
    private IBackgroundJobService _backgroundJobService;
    private IMessageBoxService _messageBoxService;
    private IHttpUtils _httpUtils;
    private IModuleUtils _moduleUtils;
    private ILogService _logService;

    /// <summary>
    /// MEF supplies every service; the instance keeps them and holds no other state between calls.
    /// </summary>
    [ImportingConstructor]
    public AppStoreImporterUI(
        IAppService appService,
        IBackgroundJobService backgroundJobService,
        IMessageBoxService messageBoxService,
        IHttpUtils httpUtils,
        IModuleUtils moduleUtils,
        ILogService logService)
    {
        _appService = appService;
        _backgroundJobService = backgroundJobService;
        _messageBoxService = messageBoxService;
        _httpUtils = httpUtils;
        _moduleUtils = moduleUtils;
        _logService = logService;
    }

    public bool DownloadAndImportApp(
        IModel currentApp,
        AppType appType,
        string appZenranixVersion,
        string name,
        string appFileName,
        string versionId,
        string version,
        string packageId)
    {
        _logService.Debug("Module import started.");

        // Unsupported types and incompatible framework versions stop here, before anything is
        // downloaded, and message carries the reason shown to the user.
        if (!IsAppImportAllowed(currentApp, appType, appZenranixVersion, name, out var message))
        {
            _messageBoxService.ShowWarning(message);
            return false;
        }

        // Both locals are captured by the job steps; filePath stays empty if the download throws,
        // and that also skips the folder cleanup below.
        var filePath = string.Empty;
        // Only the two catch blocks set errorOut, and when it stays empty a failed job returns
        // false without a warning.
        LocalizableString errorOut = string.Empty;

        // The import step reads filePath written by the download step, so the steps must stay in
        // this order.
        var executed = _backgroundJobService.Run(
            new BackgroundJob(Localizations.I18nWithContext("Installing '{0}' {1}...", "Marketplace", name, appType))
                .AddStep(
                    Localizations.I18nWithContext("Downloading '{0}...", "Marketplace", name),
                    Localizations.I18nWithContext("Download in progress...", "Marketplace"),
                    () =>
                    {
                        try
                        {
                            var (isSuccess, outFilePath) = _httpUtils.DownloadApp(versionId, appFileName);
                            filePath = outFilePath;

                            return isSuccess;
                        }
                        catch (Exception e)
                        {
                            errorOut = "Couldn't download module. Please check the logs for details.";
                            _logService.Error(errorOut, e);
                            return false;
                        }
                    })
                .AddStep(
                    Localizations.I18nWithContext("Importing '{0}'...", "Marketplace", name),
                    Localizations.I18nWithContext("Import in progress...", "Marketplace"),
                    () =>
                    {
                        try
                        {
                            // Blocks on the async import because the step delegate returns a plain
                            // bool; ImportWidget catches its own exceptions, so widget errors
                            // arrive here as false and leave errorOut empty.
                            return ImportApp(currentApp, appType, filePath, appFileName, name, versionId, version, packageId).Result;
                        }
                        catch (Exception e)
                        {
                            errorOut = "Couldn't import module. Please check the logs for details.";
                            _logService.Error(errorOut, e);
                            return false;
                        }
                    }));

        // Removes the whole folder that holds the download, whether or not the job succeeded; for
        // a file at <temp>\<random>\pkg.mpk, the <temp>\<random> folder is deleted.
        if (!string.IsNullOrEmpty(filePath))
        {
            var folderPath = Path.GetDirectoryName(filePath);
            if (folderPath != null)
            {
                Directory.Delete(folderPath, true);
            }
        }

        if (!executed)
        {
            // An empty errorOut means a step returned false without throwing, for example a
            // declined widget overwrite or a module import that the app service refused, so
            // nothing more is shown.
            if (string.IsNullOrEmpty(errorOut))
            {
                return false;
            }

            var newLine = Environment.NewLine;
            var warningMessage = $"{Localizations.I18nWithContext("Import failed because:", "Marketplace")}{newLine}{errorOut}";
            _messageBoxService.ShowWarning(warningMessage);
            return false;
        }

        // IsProtectedModule looks only at the file name's extension, so it still works after the
        // file was deleted above.
        var isProtectedModule = _moduleUtils.IsProtectedModule(filePath);
        ShowImportConfirmation(currentApp, appType, isProtectedModule);

        _logService.Debug(Localizations.I18nWithContext("Module import succeeded!", "Marketplace"));
        return true;
    }

    /// <summary>
    /// Only modules and projects are checked against the app's framework version, and every other
    /// type passes here, so rejecting unsupported types is left to IsAppSupported.
    /// </summary>
    internal bool IsAppCompatible(IModel currentApp, AppType appType, string frameworkVersion, string name, out string errorMessage)
    {
        errorMessage = "";
        bool isModuleOrProject = appType is AppType.Module or AppType.Project;
        if (!isModuleOrProject)
        {
            return true;
        }

        // internalErrorMessage explains the mismatch and fills the {2} slot after the type and
        // name.
        var result = _appService.CheckVersionCompatible(currentApp, frameworkVersion, out var internalErrorMessage);
        if (result)
        {
            return true;
        }

        errorMessage =
            Localizations.I18nWithContext("{0} '{1}' cannot be downloaded, because {2}", "Marketplace", appType, name, internalErrorMessage);
        return false;
    }

    /// <summary>
    /// These are the three types that ImportApp can handle; Unknown, Theme, AppService and
    /// AppServiceFromConsumer are refused.
    /// </summary>
    internal static bool IsAppSupported(AppType appType)
    {
        return appType is AppType.Module or AppType.Project or AppType.Widget;
    }

    internal async Task<bool> ImportApp(IModel currentApp, AppType appType, string filePath, string appFileName,
        string name, string versionId, string version, string packageId)
    {
        // Any other value throws ArgumentOutOfRangeException, which the background step catches
        // and reports as an import failure.
        return appType switch
        {
            AppType.Module => ImportModule(currentApp, filePath, versionId, version, packageId),
            AppType.Project => ImportProject(currentApp, filePath, name),
            AppType.Widget => await ImportWidget(currentApp, appFileName, versionId, filePath),
            _ => throw new ArgumentOutOfRangeException()
        };
    }

    internal bool ImportModule(IModel currentApp, string filePath, string versionId, string version, string packageId)
    {
        return _appService.TryImportModule(currentApp, filePath, versionId, version, packageId);
    }

    internal bool ImportProject(IModel currentApp, string filePath, string name)
    {
        return _appService.TryImportApp(currentApp, filePath, name);
    }

    /// <summary>
    /// Returns false without copying when the user declines to replace an existing package of the
    /// same name; any exception is logged by its message only and also yields false.
    /// </summary>
    internal async Task<bool> ImportWidget(IModel currentApp, string appFileName, string versionId, string filePath)
    {
        try
        {
            var widgetsDir = _moduleUtils.GetWidgetsDir(currentApp);
            // CombineWithinDirectory throws when appFileName would resolve outside widgetsDir, and
            // the catch below turns that into a logged false.
            var finalModulePath = CombineWithinDirectory(widgetsDir, appFileName);
            if (File.Exists(finalModulePath))
            {
                var overwriteQuestion = Localizations.I18nWithContext(
                    "The app directory already contains a widget package named '{0}'.{1}Do you want to overwrite it?",
                    "Marketplace", appFileName, Environment.NewLine);
                var yesOption = Localizations.I18n("Yes");
                var noOption = Localizations.I18n("No");
                // Any answer other than the localized Yes label cancels the import.
                var answer = _messageBoxService.ShowQuestion(overwriteQuestion, null, new string[] { yesOption, noOption }, yesOption);
                if (!answer.Equals(yesOption))
                {
                    return false;
                }

                File.Delete(finalModulePath);
            }

            await SaveWidget(currentApp, appFileName, versionId, filePath);
            return true;
        }
        catch (Exception e)
        {
            _logService.Error(e.Message);
            return false;
        }
    }

    /// <summary>
    /// For a module, the message says where to find it: under Add-ons for a protected .mxmodule,
    /// otherwise under a Marketplace modules node labelled with the app root's name; other types
    /// get a generic success message.
    /// </summary>
    internal void ShowImportConfirmation(IModel currentApp, AppType appType, bool isProtectedModule)
    {
        if (appType == AppType.Module)
        {
            var module = currentApp.Root.Name;
            var path = isProtectedModule
                ? Localizations.I18nWithContext("Add-ons", "Zenranix")
                : Localizations.I18n("App '{0}' > Marketplace modules", module);
            _messageBoxService.ShowInformation(Localizations.I18n("The module was successfully imported into your project. It is available in the App Explorer under {0}.", path));
        }
        else
        {
            _messageBoxService.ShowInformation(Localizations.I18nWithContext("The app was successfully imported.", "Marketplace"));
        }
    }

    /// <summary>
    /// Changes the downloaded temporary package in place, copies it into the widgets folder and
    /// overwrites any file there, then lets the model pick up the new file through
    /// SynchronizeWithFileSystem.
    /// </summary>
    internal async Task SaveWidget(IModel currentApp, string appFileName, string versionId, string filePath)
    {
        var widgetsDir = _moduleUtils.GetWidgetsDir(currentApp);
        var targetPath = CombineWithinDirectory(widgetsDir, appFileName);
        // This must run before File.Copy, or the copied package would lack the appstore.id entry.
        await _moduleUtils.AppendInfo(filePath, versionId);
        File.Copy(filePath, targetPath, true);

        _appService.SynchronizeWithFileSystem(currentApp);
    }

    /// <summary>
    /// Throws IOException unless fileName resolves strictly inside baseDir. With base C:\w, "a.mpk"
    /// passes, "..\a.mpk" yields "..\a.mpk" and throws, "" resolves to the base itself (relative
    /// ".") and throws, and "D:\a.mpk" is on another root, so the relative path is rooted and
    /// throws.
    /// </summary>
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

        // Combines with the original baseDir rather than the normalized basePath, so a relative
        // baseDir stays relative.
        return Path.Combine(baseDir, fileName);
    }

    /// <summary>
    /// Checks support before compatibility, because IsAppCompatible lets non-module, non-project
    /// types through; errorMessage is empty whenever this returns true.
    /// </summary>
    internal bool IsAppImportAllowed(IModel currentApp, AppType appType, string frameworkVersion, string name,
        out LocalizableString errorMessage)
    {
        errorMessage = string.Empty;
        if (!IsAppSupported(appType))
        {
            errorMessage = "The selected App is not supported by this version of Zenranix Studio Pro.";
            return false;
        }

        if (!IsAppCompatible(currentApp, appType, frameworkVersion, name, out var message))
        {
            errorMessage = message;
            return false;
        }

        return true;
    }
}
