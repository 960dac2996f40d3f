/*
 * Finds the git executable to use on each platform. On Windows it resolves git.exe from PATH
 * through a Win32 lookup and checks that the file exists. On macOS and Linux it runs the shell
 * type command, asks each newly listed path for its version and keeps the path with the highest
 * parsed version. Checked paths and the chosen location stay on the instance, so later calls skip
 * paths already queried.
 */
using System.Diagnostics;
using System.Runtime.Versioning;
using System.Text;
using Zenranix.Common;
using Zenranix.Common.Versioning;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git.GitLocation.CommandLineOutputAnalyzers;
using SemanticVersion = Zenranix.Common.Versioning.SemanticVersion;

namespace Zenranix.Modeler.VersionControl.Git.GitLocation;

internal class InstalledGitFinder
{
    private const string COULD_NOT_FIND_A_PATH_TO_GIT_EXE = "Could not find a path to git.exe";
    private const string GIT_EXE_WAS_RESOLVED_ON_PATH_BUT_DID_NOT_EXIST_ON_DISK = "git.exe was resolved on PATH but didn't exist on disk";
        
    private readonly GitCommandLineClientFactory gitCommandLineClientFactory;
    private readonly ILogger logger;
    /// <summary>
    /// Shared across calls, so each path is queried once, unless it is the stored location and has
    /// disappeared from disk.
    /// </summary>
    private readonly HashSet<string> checkedPaths = new HashSet<string>();
    private readonly IFileSystem fileSystem;

    private string bestFoundGitLocation = string.Empty;

    public InstalledGitFinder(GitCommandLineClientFactory gitCommandLineClientFactory, ILogManager logManager, IFileSystem fileSystem)
    {
        this.gitCommandLineClientFactory = gitCommandLineClientFactory;
        this.fileSystem = fileSystem;
        logger = logManager.GetCurrentClassLogger();
    }

    /// <summary>
    /// type -a lists every git on the search path, not just the first one; the Linux variant uses
    /// plain type.
    /// </summary>
    [SupportedOSPlatform("macos")]
    public Result<string, VersionControlError> GetTheNewestInstalledGitVersionOnMacOS() => 
        GetTheNewestInstalledGitVersionOnMacOSOrLinux("type -a git");

    [SupportedOSPlatform("linux")]
    public Result<string, VersionControlError> GetTheNewestInstalledGitVersionOnLinux()=> 
        GetTheNewestInstalledGitVersionOnMacOSOrLinux("type git");

    [SupportedOSPlatform("windows")]
    public Result<string, VersionControlError> GetInstalledGitVersionOnWindows()
    {
        // The buffer starts as the bare file name with room for 260 characters; PathFindOnPath
        // replaces it with the full path when the file is found.
        var pathResult = new StringBuilder("git.exe", 260);
        if (!Win32Interop.PathFindOnPath(pathResult, null))
        {
            logger.Log(LogLevel.Error, COULD_NOT_FIND_A_PATH_TO_GIT_EXE);
            return NewResult.Error(new VersionControlError(COULD_NOT_FIND_A_PATH_TO_GIT_EXE));
        }

        var location = pathResult.ToString();

        if (File.Exists(location))
        {
            return NewResult.Ok(location);
        }
            
        logger.Log(LogLevel.Error, GIT_EXE_WAS_RESOLVED_ON_PATH_BUT_DID_NOT_EXIST_ON_DISK);
        return NewResult.Error(new VersionControlError(GIT_EXE_WAS_RESOLVED_ON_PATH_BUT_DID_NOT_EXIST_ON_DISK));
    }

    [SupportedOSPlatform("macos")]
    [SupportedOSPlatform("linux")]
    private Result<string, VersionControlError> GetTheNewestInstalledGitVersionOnMacOSOrLinux(string command)
    {
            
        var processInfo = new ProcessStartInfo
        {
            FileName = "sh",
            Arguments = $"-c \"{command}\"",
            CreateNoWindow = true,
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };

        try
        {
            var analyzer = new GitPathOutputAnalyzer();

            using var process = new Process();
            process.StartInfo = processInfo;
            // Standard output and standard error feed the same analyzer, so paths can come from
            // either stream.
            process.OutputDataReceived += (object _, DataReceivedEventArgs a) => analyzer.Analyze(a.Data);
            process.ErrorDataReceived += (object _, DataReceivedEventArgs a) => analyzer.Analyze(a.Data);

            if (!process.Start())
            {
                return NewResult.Error(new VersionControlError("Failed to check installed Git versions"));
            }

            process.BeginErrorReadLine();
            process.BeginOutputReadLine();

            // WaitForExit without a timeout also waits for the redirected async streams to finish,
            // so the analyzer holds every line afterwards.
            process.WaitForExit();
            var exitCode = process.ExitCode;
            logger.Log(LogLevel.Debug, analyzer.Output);

            if (exitCode != 0)
            {
                return NewResult.Error(new VersionControlError(analyzer.Output));
            }

            // A stored location that no longer exists is forgotten and removed from checkedPaths,
            // so a git reinstalled at that path gets queried again.
            if (!fileSystem.FileExists(bestFoundGitLocation))
            {
                checkedPaths.Remove(bestFoundGitLocation);
                bestFoundGitLocation = string.Empty;
            }

            // Starts empty on each call, so the first newly seen path with a parsable version
            // becomes the stored location. Later new paths replace it only with a higher version.
            SemanticVersion? bestFoundVersion = null;
                
            foreach (var path in analyzer.Paths)
            {
                if (string.IsNullOrWhiteSpace(path) || checkedPaths.Contains(path))
                {
                    continue;
                }

                var result = gitCommandLineClientFactory.CreateClient(path).GetVersion();

                // A path counts only if the version call succeeds and its text parses as a
                // semantic version; otherwise the error or raw text is logged at Info level.
                if (result.IsOk && SemanticVersion.TryParse(result.OkValue, out var version) && version is not null && (bestFoundVersion is null || version > bestFoundVersion))
                {
                    bestFoundVersion = version;
                    bestFoundGitLocation = path;
                }
                else
                {
                    logger.Info($"Checking version for {path}: {(result.IsError ? result.ErrorValue.ErrorMessage : result.OkValue)}");
                }

                checkedPaths.Add(path);
            }

            // Empty when no new path gave a usable version and no earlier location is still
            // stored.
            if (string.IsNullOrWhiteSpace(bestFoundGitLocation))
            {
                return NewResult.Error(new VersionControlError("Could not find installed git"));
            }

            return NewResult.Ok(bestFoundGitLocation);
        }
        catch (Exception e)
        {
            logger.Log(LogLevel.Error, "Something wrong while getting the newest version of installed git", e);
            return NewResult.Error(new VersionControlError(e));
        }
    }
}
