/*
 * Writes integration metadata files during the file-generation phase of a deployment, except in
 * model-export mode. Each consumed service gets one JSON file under model/consumedServices in the
 * deployment directory. Each published service gets one file per consumable version under
 * model/publishedServices/<service name>. Files are written through the injected file system, and
 * the metadata for published versions comes from the injected builder.
 */
using System;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
  [Service]
  internal class IntegrationDeploymentWorker : IDeploymentWorker
  {
    private readonly IFileSystem fileSystem;
    private readonly IMsdBuilder msdBuilder;

    public IntegrationDeploymentWorker(
      [NotNull] IFileSystem fileSystem,
      [NotNull] IMsdBuilder msdBuilder)
    {
      this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
      this.msdBuilder = msdBuilder ?? throw new ArgumentNullException(nameof(msdBuilder));
    }

    public void DoWork(DeploymentPhase phase, IProject project, DeploymentSettings settings, IProgressInfo info)
    {
      // All other phases, and the ExportModel mode, produce no files.
      if (phase != DeploymentPhase.GenerateFiles || settings.Mode == DeploymentMode.ExportModel)
        return;

      info.ReportMessage("Generating integration files...");
      GenerateConsumedMetadatas(project);
      GenerateProvidedMetadatas(project);
    }

    private void GenerateConsumedMetadatas(IProject project)
    {
      var integrationModelUnitDir = Path.Combine(project.DeploymentDir, "model", "consumedServices");
      var consumedServices = project.GetDocuments<ConsumedAppService>();
      foreach (var consumedService in consumedServices)
      {
        // The directory is created inside the loop, so it is only made when at least one consumed
        // service exists.
        fileSystem.CreateDirectory(integrationModelUnitDir);
        var integrationFilename = consumedService.Name + ".mci";
        var integrationFilenameWithPath = Path.Combine(integrationModelUnitDir, integrationFilename);
        // Serialized through SerializationHelper, so a null Metadata is written as "{}".
        var serializedObject = SerializationHelper.Serialize(consumedService.Msd.Metadata);
        fileSystem.WriteAllText(integrationFilenameWithPath, serializedObject);
      }
    }

    private void GenerateProvidedMetadatas(IProject project)
    {
      var integrationModelUnitDir = Path.Combine(project.DeploymentDir, "model", "publishedServices");
      var publishedAppServices = project.GetDocuments<PublishedAppService>();
      foreach (var appService in publishedAppServices)
      {
        var publishedServicesDirectoryName = Path.Combine(integrationModelUnitDir, appService.Name);
        // Only versions in the Consumable state are written; for example, version 3 becomes
        // "3.mci" in the service's folder.
        foreach (var versionedService in appService.VersionedServices.Where(m => m.AppServiceState == AppServiceState.Consumable))
        {
          fileSystem.CreateDirectory(publishedServicesDirectoryName);
          var integrationFilename = $"{versionedService.VersionNumber}.mci";
          var publishedServiceFilenameWithPath = Path.Combine(publishedServicesDirectoryName, integrationFilename);
          var serializedObject = MsdSaver.GetMetadataAsJsonString(CreateMsd(versionedService));
          fileSystem.WriteAllText(publishedServiceFilenameWithPath, serializedObject);
        }
      }
    }

    private Msd CreateMsd(VersionedService service)
    {
      // Runs the builder through UndoManager.JustDo, scoped to the versioned service, and returns
      // the built result.
      return UndoManager.JustDo(service, () => msdBuilder.Build(service));
    }
  }
}
