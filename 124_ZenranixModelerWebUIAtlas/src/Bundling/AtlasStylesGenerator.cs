/*
 * Builds a project's main SCSS entry file from its custom icon, module and global style files,
 * then runs the external Sass compiler on it. The compiler runs once for development or
 * production, or as a long-running watcher. CompileDevScss and CompileProdScss both regenerate the
 * entry file and an exclusion-variables file under compileLock before starting a compile through
 * CompileSass. CompileSass returns the process and a task that completes on exit or on timeout.
 * Dev compiles and the watcher both end in RaiseDevThemeCompiledIfNeeded, which raises
 * DevThemeCompiled only when the compiled CSS file's write time has moved past
 * lastSeenModification.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Zenranix.ModelSDK.Client;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Processes;
using Zenranix.Modeler.Utility.Profiling;
using Zenranix.Modeler.WebUI.Atlas.DesignProperties;
using Zenranix.Modeler.WebUI.Deployment;
using Zenranix.Modeler.WebUI.Theme;
using Zenranix.Modeler.WebUI.Util;
using EnumerableUtil = Zenranix.Modeler.Utility.EnumerableUtil;

namespace Zenranix.Modeler.WebUI.Atlas.Bundling
{
    [Service]
    partial class AtlasStylesGenerator : IAtlasStylesGenerator
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly IFileSystem fileSystem;
        private readonly IProcessRunner processRunner;
        private readonly IThemeSettingsManagerInternal themeSettingsManager;
        private readonly IModuleThemeSettingsManager moduleThemeSettingsManager;
        /// <summary>
        /// Serializes SCSS generation and the start of compiles between dev and production callers;
        /// it covers only starting the process, not waiting for it to finish.
        /// </summary>
        private readonly object compileLock = new object();
        /// <summary>
        /// Milliseconds a single compile may run before it is failed and killed; falls back to
        /// 30000 when the option value does not parse as an integer.
        /// </summary>
        private readonly int maxCompileTime;

        /// <summary>
        /// UTC ticks of the last compiled CSS write that raised DevThemeCompiled; StopWatching
        /// resets it to 0, so the next existing file raises the event again.
        /// </summary>
        private long lastSeenModification;
        /// <summary>
        /// Most recent dev compile; the process part is null after ResetResult until a dev compile
        /// starts, which CompileDevScss tolerates through its null-conditional HasExited check.
        /// </summary>
        private (Process CompileProcess, Task<Result> CompileResult) lastDevCompilation;
        private Process? sassWatcher;

        public event Action? DevThemeCompiled;

        public AtlasStylesGenerator(
            IFileSystem fileSystem,
            IProcessRunner processRunner,
            IThemeSettingsManagerInternal themeSettingsManager,
            IModuleThemeSettingsManager moduleThemeSettingsManager,
            IOptionProvider optionProvider)
        {
            this.fileSystem = fileSystem;
            this.processRunner = processRunner;
            this.themeSettingsManager = themeSettingsManager;
            this.moduleThemeSettingsManager = moduleThemeSettingsManager;
            maxCompileTime = int.TryParse(optionProvider.Options.GetOptionValue<MaxSassCompileTimeOption>(), out var parsedTimeout)
                ? parsedTimeout
                : MaxSassCompileTimeOption.DEFAULT_VALUE;

            // Seeds a completed success so LastDevCompileResult can be awaited before any compile
            // has run.
            ResetResult();
        }

        public void ResetResult()
        {
            lastDevCompilation = (null, Task.FromResult(Result.Success()))!;
        }

        public Task<Result> LastDevCompileResult => lastDevCompilation.CompileResult;

        /// <summary>
        /// True when the module's name is not in the styling exclusion list, compared
        /// case-insensitively.
        /// </summary>
        private bool IsNotExcludedFromGeneration(IModule module)
        {
            return !moduleThemeSettingsManager
                .GetExcludedUIContents()
                .GetExcludedModuleNamesFrom(c => c.Styling)
                .ContainsIgnoreCase(module.Name);
        }

        /// <summary>
        /// Makes the SCSS path relative to the project directory, switches it to forward slashes
        /// and prefixes "../../"; for example a relative path of themesource\a\main.scss becomes
        /// "../../themesource/a/main.scss".
        /// </summary>
        private static string GetImportPath(string scssPath, IProject project)
        {
            return "../../" +
                PathUtil.ToUnixStyle(PathUtil.ToRelativePath(scssPath, project.ProjectDir));
        }

        /// <summary>
        /// The SCSS files the main file imports, in order: the custom icons, the styles of each
        /// module that is not excluded from styling (in export order), then the global styles;
        /// files that do not exist are left out.
        /// </summary>
        private IEnumerable<string> GetFilesToCompile(IProject project)
        {
            var customIconScss = AtlasLocations.GetCustomIconScss(project);
            if (fileSystem.FileExists(customIconScss))
                yield return customIconScss;

            foreach (var module in AtlasDeploymentUtils.GetOrderedModulesForExport(project).Where(IsNotExcludedFromGeneration))
            {
                var moduleStylesFile = AtlasLocations.GetStylesFile(module, SupportedPlatform.All);
                if (fileSystem.FileExists(moduleStylesFile))
                    yield return moduleStylesFile;
            }

            var globalStyles = AtlasLocations.GetGlobalStylesFile(project, SupportedPlatform.All);
            if (fileSystem.FileExists(globalStyles))
                yield return globalStyles;
        }

        private string CreateMainContent(IProject project)
        {
            return EnumerableUtil.Separated(GetFilesToCompile(project)
                    .Select(file => GetImportPath(file, project))
                    .Select((file, index) => $"@use \"{file}\" as module{index};"),
                "\n");
        }

        private string CreateLayeredMainContent(IProject project)
        {
            // "__widgets-css__" is declared first, so it has the lowest precedence of the named
            // layers; no file is loaded into it here.
            var layers = new List<string>
            {
                "__widgets-css__"
            };

            var imports = new List<string>();

            if (fileSystem.FileExists(AtlasLocations.GetCustomIconScss(project)))
            {
                layers.Add("__custom-icons__");
                imports.Add($"@layer __custom-icons__ {{ @include meta.load-css(\"{GetImportPath(AtlasLocations.GetCustomIconScss(project), project)}\"); }}");
            }

            var allModulesInOrder = AtlasDeploymentUtils.GetOrderedModulesForExport(project);

            foreach (var module in allModulesInOrder)
            {
                var layerModuleStylesFile = AtlasLocations.GetStylesFile(module, SupportedPlatform.All);
                // Modules that are excluded or have no styles file get neither a layer name nor an
                // import, which keeps the two lists aligned.
                if (!IsNotExcludedFromGeneration(module) || !fileSystem.FileExists(layerModuleStylesFile))
                    continue;

                layers.Add(module.Name);
                imports.Add($"@layer {module.Name} {{ @include meta.load-css(\"{GetImportPath(layerModuleStylesFile, project)}\"); }}");
            }

            var layerOrder = new StringBuilder();

            layerOrder.Append("@use \"sass:meta\";");
            layerOrder.AppendLine();
            layerOrder.Append($"@layer {EnumerableUtil.Separated(layers, ", ")};");
            layerOrder.AppendLine();
            layerOrder.Append(EnumerableUtil.Separated(imports, "\n"));

            // Global styles are loaded outside any layer, and unlayered CSS outranks every layered
            // rule.
            var globalStyles = AtlasLocations.GetGlobalStylesFile(project, SupportedPlatform.All);
            if (fileSystem.FileExists(globalStyles))
            {
                layerOrder.AppendLine();
                layerOrder.Append($"@include meta.load-css(\"{GetImportPath(globalStyles, project)}\");");
            }

            return layerOrder.ToString();
        }

        /// <summary>
        /// Returns whether the file was written; CompileDevScss treats true as the signal that a
        /// recompile is needed.
        /// </summary>
        private bool GenerateMainScss(IProject project)
        {
            var mainScssContent = moduleThemeSettingsManager.UseLayeredCss
                ? CreateLayeredMainContent(project)
                : CreateMainContent(project);
            var mainScssPath = AtlasLocations.GetMainScss(project);

            if (fileSystem.FileExists(mainScssPath) && fileSystem.ReadAllText(mainScssPath) == mainScssContent)
            {
                // Existing content matches, don't overwrite to prevent infinite change detection loops
                return false;
            }

            // Prevent DirectoryNotFoundException for projects like `DesignPropertiesTest`.
            fileSystem.CreateDirectory(Path.GetDirectoryName(mainScssPath)!);
            fileSystem.WriteAllText(mainScssPath, mainScssContent);
            return true;
        }

        /// <summary>
        /// Holds the modern-client flag as a lowercase true/false variable; the file is written
        /// only when it already exists and its content differs, otherwise false is returned.
        /// </summary>
        private bool GenerateExclusionVariablesScss(IProject project)
        {
            var exclusionVariablesScssContent =
$"// THIS FILE IS AUTO-GENERATED. PLEASE DO NOT MODIFY THIS FILE.\r\n$use-modern-client: {ModernWebClientUtil.IsModernClientEnabled(project).ToLowerString()};";

            var exclusionVariablesScssPath = AtlasLocations.GetExclusionVariablesScss(project);

            if (!fileSystem.FileExists(exclusionVariablesScssPath) || fileSystem.ReadAllText(exclusionVariablesScssPath) == exclusionVariablesScssContent)
            {
                // Existing content matches, don't overwrite to prevent infinite change detection loops
                return false;
            }

            fileSystem.WriteAllText(exclusionVariablesScssPath, exclusionVariablesScssContent);
            return true;
        }

        /// <summary>
        /// Returns the stored dev result without compiling when theme generation is off, when a
        /// compile is still running, or when neither generated file changed and forceCompile is
        /// false.
        /// </summary>
        public Task<Result> CompileDevScss(IProject project, bool forceCompile)
        {
            if (!themeSettingsManager.ShouldGenerateTheme)
            {
                // Don't recompile dev SCSS if theme generation is turned off
                return lastDevCompilation.CompileResult;
            }

            lock (compileLock)
            {
                if (lastDevCompilation.CompileProcess?.HasExited == false)
                {
                    // There is an ongoing build; piggyback on that.
                    return lastDevCompilation.CompileResult;
                }
                // Both generators run before the change check, so the variables file is refreshed
                // even when the main file already changed.
                var scssChanged = GenerateMainScss(project);
                var variablesScssChanged = GenerateExclusionVariablesScss(project);
                if (!forceCompile && !scssChanged && !variablesScssChanged)
                {
                    // Fast path: SCSS didn't change, so we don't need to recompile
                    return lastDevCompilation.CompileResult;
                }
                var themeCacheDirectory = Locations.GetThemeCacheDirectory(project);
                // The stored result is replaced only when a new compile actually starts;
                // themeCacheDirectory is captured above so the Exited handler can check the CSS
                // file without recomputing it.
                lastDevCompilation = CompileSass(project, false);
                lastDevCompilation.CompileProcess.Exited += (_, _) =>
                {
                    RaiseDevThemeCompiledIfNeeded(themeCacheDirectory);
                };
                return lastDevCompilation.CompileResult;
            }
        }

        /// <summary>
        /// Compiles compressed output into the deployment directory regardless of change flags and
        /// leaves lastDevCompilation untouched; the returned task completes when the process exits
        /// or times out.
        /// </summary>
        public Task<Result> CompileProdScss(IProject project)
        {
            lock (compileLock)
            {
                GenerateMainScss(project);
                GenerateExclusionVariablesScss(project);

                var (_, result) = CompileSass(project, true);

                return result;
            }
        }

        private (Process, Task<Result>) CompileSass(IProject project, bool isProduction)
        {
            using var performanceLog = PerformanceLogger.Measure(600);

            var mainScss = AtlasLocations.GetMainScss(project);
            // Example: development writes theme.compiled.css under the theme cache's web folder in
            // expanded style; production writes theme.compiled.css into the deployment directory
            // in compressed style.
            var cssOutput = Path.Combine(isProduction ? GetDeploymentDir(project) : Path.Combine(Locations.GetThemeCacheDirectory(project), "web"), "theme.compiled.css");
            var compileType = isProduction ? "compressed" : "expanded";

            logger.Debug($"Compiling sass theme {mainScss} to {cssOutput}. {{ {nameof(isProduction)}={isProduction} }}");

            // Completed by whichever of the timeout handler and the Exited handler runs first;
            // TrySetResult turns the later one into a no-op.
            var compileResult = new TaskCompletionSource<Result>();
            var compileProcessInfo = SassProcessHelpers.SassProcess($"--no-unicode --error-css --embed-sources --quiet -s {compileType} \"{mainScss}\" \"{cssOutput}\"");
            var compileProcess = processRunner.CreateProcess(compileProcessInfo);

            // System.Timers.Timer repeats by default, so this handler checks HasExited on each
            // interval until the Exited handler stops the timer.
            var maxCompileTimeTimer = new System.Timers.Timer(maxCompileTime);
            maxCompileTimeTimer.Elapsed += (_, _) =>
            {
                if (compileProcess.HasExited)
                {
                    return;
                }

                compileResult.TrySetResult(Result.Failure("Theme compilation took longer than the allowed time of {0}ms.", maxCompileTime));
                compileProcess.Kill();
            };
            maxCompileTimeTimer.Start();

            compileProcess.Exited += (_, _) =>
            {
                maxCompileTimeTimer.Stop();

                // Null builders contribute empty text; stdout and stderr are joined with a newline
                // and trimmed into the result message, and a nonzero exit code makes the result a
                // failure.
                var stdouterr = compileProcessInfo.StdoutBuilder?.ToString() + "\n" + compileProcessInfo.StderrBuilder?.ToString();

                compileResult.TrySetResult(Result.Conditional(compileProcess.ExitCode == 0, stdouterr.Trim()));
            };

            processRunner.RunProcessAsynchronously(compileProcess, compileProcessInfo);

            return (compileProcess, compileResult.Task);
        }

        /// <summary>
        /// Kills any existing watcher first, then starts a sass --watch --poll process that
        /// compiles the main SCSS into the theme cache, with the theme and theme source directories
        /// as include paths.
        /// </summary>
        public void StartWatching(IProject project)
        {
            StopWatching();
            var themeCacheDirectory = Locations.GetThemeCacheDirectory(project);
            var scssPath = AtlasLocations.GetMainScss(project);
            var cssPath = Path.Combine(themeCacheDirectory, "web", "theme.compiled.css");

            var includePaths = string.Join(" ", new[] { AtlasLocations.GetThemeDirectory(project), AtlasLocations.GetThemeSourceDirectory(project) }.Select(p => $"-I \"{p}\""));

            // --update is not needed as --watch includes it
            var processInfo = SassProcessHelpers.SassProcess($"--no-unicode --error-css --embed-sources --watch --poll {includePaths} \"{scssPath}\" \"{cssPath}\"");
            logger.Debug($"Starting sass watcher process, compiling {scssPath} to {cssPath}.");

            var localSassWatcher = processRunner.CreateProcess(processInfo);
            var processStartTime = DateTime.Now;

            var errors = Observable
                .FromEventPattern<DataReceivedEventHandler, DataReceivedEventArgs>(
                    x => localSassWatcher.ErrorDataReceived += x,
                    x => localSassWatcher.ErrorDataReceived -= x);

            var messages = Observable
                .FromEventPattern<DataReceivedEventHandler, DataReceivedEventArgs>(
                    x => localSassWatcher.OutputDataReceived += x,
                    x => localSassWatcher.OutputDataReceived -= x);

            // Any stdout or stderr line counts as possible compiler activity; Throttle waits until
            // 500 ms pass with no output before checking the CSS file, so a burst of lines leads
            // to one check.
            var sassWatchReaction = errors
                .Merge(messages)
                .Throttle(TimeSpan.FromMilliseconds(500))
                .Subscribe(_ =>
                {
                    RaiseDevThemeCompiledIfNeeded(themeCacheDirectory);
                });

            localSassWatcher.Exited += (_, _) =>
            {
                // The subscription is dropped on every exit, so output from an old process no
                // longer reaches the handler.
                sassWatchReaction.Dispose();

                // StopWatching clears IsWatching before killing the process, so a deliberate stop
                // ends here without relaunching.
                if (!IsWatching)
                {
                    // this is not the last process we started, ignore this exit
                    return;
                }

                // Example: a watcher that dies after 12 seconds is started again for the same
                // project; one that dies after 3 seconds is stopped instead.
                var processHasBeenRunningForMoreThan10Seconds = DateTime.Now.Subtract(processStartTime).TotalSeconds > 10;
                var stdouterr = processInfo.StdoutBuilder?.ToString() + "\n" + processInfo.StderrBuilder?.ToString();
                var relaunchingMessage = processHasBeenRunningForMoreThan10Seconds ? ", attempting to re-launch" : " after less than 10 seconds, not attempting to re-launch";
                logger.Error($"Sass Watcher process exited unexpectedly with code {localSassWatcher.ExitCode}{relaunchingMessage}\n{stdouterr}");

                // Automatically attempt to restart on unexpected exit.
                // But not if the process wasn't alive for at least 10 seconds.
                // (prevent infinite process launching when there is a permanent error)
                if (processHasBeenRunningForMoreThan10Seconds)
                {
                    StartWatching(project);
                }
                else
                {
                    StopWatching();
                }
            };

            processRunner.RunProcessAsynchronously(localSassWatcher, processInfo);
            // IsWatching and sassWatcher are set only after the process has been launched.
            IsWatching = true;
            sassWatcher = localSassWatcher;
        }

        /// <summary>
        /// Errors while killing or waiting are logged as a warning instead of thrown, and the
        /// finally block clears sassWatcher in every case.
        /// </summary>
        public void StopWatching()
        {
            try
            {
                IsWatching = false;
                lastSeenModification = 0;
                // IsWatching and lastSeenModification are reset even when there is no live process
                // to stop.
                if (sassWatcher == null || sassWatcher.HasExited)
                {
                    return;
                }
                logger.Debug("Stopping sass watcher process");
                sassWatcher.Kill();
                sassWatcher.WaitForExit();
                sassWatcher.Close();
            }
            catch (Exception ex)
            {
                logger.Warn("Could not successfully stop the sass watcher process: " + ex.Message);
            }
            finally
            {
                sassWatcher = null;
            }
        }

        public bool IsWatching { get; private set; }

        /// <summary>
        /// Example: with lastSeenModification at 100 ticks, a file written at 100 raises nothing,
        /// while one written at 150 stores 150 and raises DevThemeCompiled once.
        /// </summary>
        private void RaiseDevThemeCompiledIfNeeded(string themeCacheDirectory)
        {
            var themePath = Path.Combine(themeCacheDirectory, "web", "theme.compiled.css");
            // This is likely triggered by SASS writing a status file in the theme folder,
            // as we can release this event on every file change without debounce
            // We don't want to take runtime follow-up actions if the theme file was not updated
            if (!fileSystem.FileExists(themePath))
            {
                return;
            }
            var lastWriteTimeUtc = fileSystem.GetLastWriteTimeUtc(themePath).Ticks;

            if (lastWriteTimeUtc <= lastSeenModification)
            {
                return;
            }

            lastSeenModification = lastWriteTimeUtc;
            DevThemeCompiled?.Invoke();
        }

        private string GetDeploymentDir(IProject project)
        {
            return WebUILocations.GetDeploymentDirectory(project);
        }
    }

    [Service]
    public class MaxSassCompileTimeOption : IOptionDefinition
    {
        /// <summary>
        /// 30000 milliseconds, which is 30 seconds.
        /// </summary>
        public const int DEFAULT_VALUE = 30_000;

        public string Name => "max-sass-compile-time";

        public string Description => $"The maximum amount of milliseconds the sass theme can take compiling (default: {DEFAULT_VALUE})";

        public bool TakesValue => true;

        public bool IsHidden => true;
    }

    public class SassProcessHelpers
    {
        private static string SassDirectory => Path.Combine(Locations.ToolsDir, "sass");

        private static string SassPath => Path.Combine(SassDirectory, ProcessHelper.GetPlatformSubfolder(false));

        /// <summary>
        /// Outside Windows the bundled sass executable runs directly; on Windows dart.exe runs with
        /// the quoted sass.snapshot path before the given arguments. Both use the sass tools
        /// directory as working directory.
        /// </summary>
        public static ProcessInfo SassProcess(string arguments = "")
        {
            if (!System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows))
            {
                return new ProcessInfo
                {
                    WorkingDirectory = SassDirectory,
                    FileName = Path.Combine(SassPath, "sass"),
                    Arguments = arguments,
                };
            }

            var dartFileName = Path.Combine(SassPath, "dart.exe");
            var snapshotFileName = Path.Combine(SassPath, "sass.snapshot");

            return new ProcessInfo
            {
                WorkingDirectory = SassDirectory,
                FileName = dartFileName,
                Arguments = $"\"{snapshotFileName}\" {arguments}",
            };
        }
    }
}
