/*
 * Writes the feed text of each consumed Kafka service in the project's user modules to a
 * model/service_feeds folder under the deployment directory, and removes that folder when the
 * model folder is cleaned. DoWork chooses the action by deployment phase, and all file access goes
 * through the injected file system.
 */
using System.Linq;
using System.IO;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.DataBroker
{
    [Service]
    public class DataBrokerDeploymentWorker : IDeploymentWorker
    {
        private readonly IFileSystem fileSystem;

        public DataBrokerDeploymentWorker(IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
        }

        public void DoWork(DeploymentPhase phase, IProject project, DeploymentSettings settings, IProgressInfo info)
        {
            string serviceFeedDirectory = Path.Combine(project.DeploymentDir, "model", "service_feeds");

            switch (phase)
            {
                case DeploymentPhase.CleanModelFolder:
                    info.ReportMessage("Cleaning data broker files...");
                    this.CleanServiceFeedsFiles(serviceFeedDirectory);
                    break;
                // In Export mode no feed files are generated. Phases other than these two do
                // nothing.
                case DeploymentPhase.WriteModelFolder:
                    if (settings.Mode != DeploymentMode.Export)
                    {
                        info.ReportMessage("Generating data broker files...");
                        this.GenerateServiceFeedFiles(project, serviceFeedDirectory);
                    }
                    break;
            }
        }

        private void CleanServiceFeedsFiles(string serviceFeedDirectory)
        {
            if (fileSystem.DirectoryExists(serviceFeedDirectory))
            {
                // The whole folder is deleted, so no feed file from an earlier deployment survives
                // into the write phase.
                fileSystem.DeleteDirectory(serviceFeedDirectory);
            }
        }

        private void GenerateServiceFeedFiles(IProject project, string serviceFeedDirectory)
        {
            if (!fileSystem.DirectoryExists(serviceFeedDirectory))
            {
                fileSystem.CreateDirectory(serviceFeedDirectory);
            }

            // Each user module is cast to a folder and searched for services, and all results are
            // gathered into one list.
            var services = project.GetModules(ModuleCategory.Usermodule).SelectMany(m => FolderUtil.GetDocuments<ConsumedKafkaService>((IFolder)m, false)).ToList();

            foreach (ConsumedKafkaService service in services)
            {
                SaveServiceFeedContent(serviceFeedDirectory, service);
            }
        }

        private void SaveServiceFeedContent(string serviceFeedDirectory, ConsumedKafkaService service)
        {
            // For example, module "Sales", service "Orders" and version "2" give
            // "Sales_Orders_2.xml" after invalid characters are replaced. Services that share a
            // module, name and version map to one path, so the later one overwrites the earlier.
            string fileName = $"{NameUtil.ReplaceInvalidChars(service.GetModule().Name + "_" + service.Name + "_" + service.Version, false)}.xml";
            string filePath = Path.Combine(serviceFeedDirectory, fileName);
            if (fileSystem.FileExists(filePath))
            {
                fileSystem.DeleteFile(filePath);
            }
            fileSystem.WriteAllText(filePath, service.ServiceFeed);
        }
    }
}
