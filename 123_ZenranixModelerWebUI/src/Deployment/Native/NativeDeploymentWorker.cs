/*
 * Runs the native-mobile part of a deployment, one call per deployment phase. Clean removes
 * exported images and the native deployment directory, TransformModel exports image collections,
 * GenerateFiles exports widget packages and then the native pages, and Bundle builds iOS and/or
 * Android bundles. For over-the-air (OTA) updates, Bundle also zips each bundle into the web OTA
 * bundles directory. Every phase is skipped when the project's navigation has no native profiles.
 * The worker keeps the last exported widget package list between calls, so Package-mode
 * deployments can skip re-exporting unchanged widgets.
 */
namespace Zenranix.Modeler.WebUI.Deployment.Native;

using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Ionic.Zip;
using Zenranix.ModelSDK.Client;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Deployment.Native;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Profiling;
using Zenranix.Modeler.WebUI.Native.Export;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.WebUI.WidgetPackages;
using Utility;
using Utility.CommandLine;
using Utility.Progress;
using Options;

/// <summary>
/// Exports the widgets and navigation for native mobile apps.
/// </summary>
[Service]
class NativeDeploymentWorker(
    IFileSystem fileSystem,
    INativeAppExporter nativeAppExporter,
    INativePackagerManager nativePackagerManager,
    IWidgetsBuilder widgetsBuilder,
    IOptionProvider optionProvider,
    IImageExporter imageExporter) : INativeDeploymentWorker
{
    /// <summary>
    /// Widget packages exported by the previous GenerateFiles run, or null before the first export.
    /// ExportWidgets compares them as a sequence, so a change in package order counts as a change.
    /// </summary>
    private IEnumerable<WidgetPackage>? lastDeployedWidgets = null;

    /// <summary>
    /// True when the native packager option is specified, and it can be changed afterwards. When
    /// true, the Bundle phase runs whatever the deployment mode is.
    /// </summary>
    public bool ReleaseBundlesEnabled { get; set; } = optionProvider.Options.IsOptionSpecified<NativePackagerOption>();

    public void DoWork(DeploymentPhase phase, IProject project, DeploymentSettings settings, IProgressInfo info)
    {
        // A project without native profiles gets no native work in any phase, including Clean.
        if (!project.GetNavigation().NativeProfiles.Any())
        {
            return;
        }

        switch (phase)
        {
            case DeploymentPhase.Clean:
                imageExporter.Clean();
                CleanNativeDeploymentDirectory(project, info);
                break;
            case DeploymentPhase.TransformModel:
                ExportImages(project);
                break;
            case DeploymentPhase.GenerateFiles:
                ExportWidgets(project, info, settings);
                ExportNativeApp(project, info, settings);
                break;
            // Bundle runs only in Package mode with OTA enabled on the first native profile, or
            // when release bundles are enabled. If neither holds, no case matches and nothing is
            // bundled. Only the first profile's OTA flag is consulted.
            case DeploymentPhase.Bundle when settings.Mode == DeploymentMode.Package && project.GetNavigation().NativeProfiles.First().OTAEnabled:
            case DeploymentPhase.Bundle when ReleaseBundlesEnabled:
                // Example: release bundles enabled, a non-Package mode and OTA on gives true, so
                // the bundles are also zipped for the web. With OTA off, the bundles are built but
                // not copied.
                var isOta = project.GetNavigation().NativeProfiles.First().OTAEnabled && (settings.Mode == DeploymentMode.Package || ReleaseBundlesEnabled);
                // The values "ios" and "android" pick one platform, and anything else builds both.
                var targetPlatform = optionProvider.Options.GetOptionValue<NativePackagerPlatformOption>();
                BuildNativeBundles(project, targetPlatform, isOta, info);
                break;
        }
    }

    /// <summary>
    /// Each packager task is blocked on, so the phase ends only after bundling finishes. A platform
    /// other than "ios" or "android", including null, builds iOS first and then Android.
    /// </summary>
    void BuildNativeBundles(IProject project, string targetPlatform, bool copyBundlesToWeb, IProgressInfo info)
    {
        using (_ = PerformanceLogger.Measure(504))
        {
            // The OTA bundles directory is created before bundling so the copy methods can write
            // their zips into it.
            if (copyBundlesToWeb) fileSystem.CreateDirectory(WebUILocations.GetOTABundlesDirectory(project));
            switch (targetPlatform)
            {
                case "ios":
                    info.ReportMessage("Bundling native app for iOS");
                    nativePackagerManager.BundleIOS(project).ConfigureAwait(false).GetAwaiter().GetResult();
                    if (copyBundlesToWeb) CopyIosBundleToMxOTAFolder(info, project);
                    break;
                case "android":
                    info.ReportMessage("Bundling native app for Android");
                    nativePackagerManager.BundleAndroid(project).ConfigureAwait(false).GetAwaiter().GetResult();
                    if (copyBundlesToWeb) CopyAndroidBundleToMxOTAFolder(info, project);
                    break;
                default:
                    info.ReportMessage("Bundling native app for iOS");
                    nativePackagerManager.BundleIOS(project).ConfigureAwait(false).GetAwaiter().GetResult();
                    if (copyBundlesToWeb) CopyIosBundleToMxOTAFolder(info, project);

                    info.ReportMessage("Bundling native app for Android");
                    nativePackagerManager.BundleAndroid(project).ConfigureAwait(false).GetAwaiter().GetResult();
                    if (copyBundlesToWeb) CopyAndroidBundleToMxOTAFolder(info, project);
                    break;
            }
        }
    }

    void CleanNativeDeploymentDirectory(IProject project, IProgressInfo info)
    {
        info.ReportMessage("Cleaning native deployment directory...");
        fileSystem.DeleteDirectory(NativeUILocations.GetDeploymentDirectory(project));
    }

    void ExportImages(IProject project)
    {
        using (_ = PerformanceLogger.Measure(504))
        {
            string imagesDirectory = NativeUILocations.GetImagesDirectory(project);
            imageExporter.ExportImageCollections(project, imagesDirectory);
        }
    }

    void ExportWidgets(IProject project, IProgressInfo info, DeploymentSettings settings)
    {
        using (_ = PerformanceLogger.Measure(504))
        {
            // Only Package mode may skip the export. Other modes export every time but still
            // refresh the cached list.
            var isProduction = settings.Mode == DeploymentMode.Package;

            // HACK: Cache the packages listing, only deploy if not already exported and packages list hasn't changed.
            var widgetPackages = project.GetUsedWidgetPackages(SupportedPlatform.Native)
                                        .ToArray();
            if (isProduction && lastDeployedWidgets != null && widgetPackages.SequenceEqual(lastDeployedWidgets))
            {
                return;
            }
            lastDeployedWidgets = widgetPackages;

            info.ReportMessage("Exporting pluggable native widgets...");
            string widgetDirectory = NativeUILocations.GetWidgetsDirectory(project);
            widgetsBuilder.PrepareWidgets(widgetPackages, widgetDirectory);
        }
    }

    void ExportNativeApp(IProject project, IProgressInfo info, DeploymentSettings settings)
    {
        using (_ = PerformanceLogger.Measure(504))
        {
            info.ReportMessage($"Exporting native pages");
            // Package mode is passed as the exporter's production flag.
            nativeAppExporter.Export(project, settings.Mode == DeploymentMode.Package);
        }
    }

    void CopyAndroidBundleToMxOTAFolder(IProgressInfo info, IProject project)
    {
        info.ReportMessage("Publishing Android OTA bundle");
        // The Android archive is assembled in a tmp folder under the destination directory. Each
        // resource subdirectory is copied there under its name relative to the resources
        // directory, and the JS bundle goes to the folder root. The folder is then zipped as
        // android.zip and removed.
        var (destinationDirectory, reactNativeAssetsDirectory, resourcesDirectory) = NativeUILocations.GetAndroidReleaseBundleDirectories(project);
        var resDir = resourcesDirectory;
        var tmpDir = Path.Combine(destinationDirectory, "tmp");
        var assetDir = Path.Combine(reactNativeAssetsDirectory, "index.android.bundle");
        var zipPath = Path.Combine(WebUILocations.GetOTABundlesDirectory(project), "android.zip");

        fileSystem.CreateDirectory(tmpDir);
        fileSystem.GetDirectories(resDir).ToList().ForEach(dir => fileSystem.CopyDirectory(dir, Path.Combine(tmpDir, PathUtil.ToRelativePath(dir, resDir))));
        fileSystem.CopyFile(assetDir, Path.Combine(tmpDir, "index.android.bundle"));
        // The old archive is deleted first because an Ionic ZipFile opened on an existing path
        // updates that archive, so entries from an earlier bundle would otherwise remain.
        fileSystem.DeleteFile(zipPath);
        ZipFiles(tmpDir, zipPath);
        fileSystem.DeleteDirectory(tmpDir);
    }

    void CopyIosBundleToMxOTAFolder(IProgressInfo info, IProject project)
    {
        info.ReportMessage("Publishing iOS OTA bundle");
        var bundleDir = NativeUILocations.GetIOSReleaseBundleDirectory(project);
        var zipPath = Path.Combine(WebUILocations.GetOTABundlesDirectory(project), "ios.zip");
        // The old archive is removed before zipping so that files left from an earlier bundle do
        // not stay in ios.zip.
        fileSystem.DeleteFile(zipPath);
        ZipFiles(bundleDir, zipPath);
    }

    /// <summary>
    /// Adds every file under bundleDir, searched recursively, to the archive. Each file goes under
    /// its directory path relative to bundleDir, so bundleDir/assets/img/a.png is stored as
    /// assets/img/a.png and the archive mirrors the folder layout.
    /// </summary>
    void ZipFiles(string bundleDir, string zipFilePath)
    {
        var files = fileSystem.GetFilesInDirectory(bundleDir, "*", SearchOption.AllDirectories);
        using var zip = new Ionic.Zip.ZipFile(zipFilePath);
        foreach (var file in files)
        {
            zip.UpdateFile(file, PathUtil.ToRelativePath(Path.GetDirectoryName(file)!, bundleDir));
        }
        zip.Save();
    }
}
