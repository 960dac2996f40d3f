/*
 * Hooks SBOM generation into deployment phases. Clean deletes the file from the project's
 * deployment directory. AfterBuild asks the generator to write the file, but only when the shared
 * options enable it. A failed result is logged and reported as a progress message, and nothing is
 * thrown here.
 */
using System.IO;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Governance.Api;

namespace Zenranix.Modeler.Governance.Deployment;

[Service]
internal class SbomDeploymentWorker : IDeploymentWorker
{
    private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
        
    private readonly IZenranixAppSbomGenerator generator;
    private readonly IFileSystem fileSystem;
    private readonly ISbomGenerationOptions options;

    public SbomDeploymentWorker(IZenranixAppSbomGenerator generator, IFileSystem fileSystem, ISbomGenerationOptions options)
    {
        this.generator = generator;
        this.fileSystem = fileSystem;
        this.options = options;
    }
        
    public void DoWork(DeploymentPhase phase, IProject project, DeploymentSettings settings, IProgressInfo info)
    {
        switch (phase)
        {
            case DeploymentPhase.Clean:
                // Only the default-location file is deleted; a file written to a forced output
                // path is left in place.
                fileSystem.DeleteFile(Path.Combine(project.DeploymentDir, SbomPackageFileSource.SbomFileName));
                break;
            case DeploymentPhase.AfterBuild:
                if(options.GenerateSbomOnBuild)
                    DoAfterBuildWork(project, info);
                break;
        }
    }

    private void DoAfterBuildWork(IProject project, IProgressInfo info)
    {
        info.ReportMessage("Generating software bill of materials");

        // A forced path wins; otherwise this is the same deployment-directory path that
        // SbomPackageFileSource packages.
        var outPath = options.ForceOutputPath.HasValue
            ? options.ForceOutputPath.Value
            : Path.Combine(project.DeploymentDir, SbomPackageFileSource.SbomFileName);

        var result = generator.GenerateAndExport(project, outPath);
        
        if(result.Failed)
        {
            logger.Error(result.ErrorMessage);
            info.ReportMessage("Software bill of materials generation failed");
        }
    }
}
