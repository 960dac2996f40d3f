/*
 * Runs the data broker's part of two deployment phases for consumed Kafka services. Clean deletes
 * the model/service_feeds folder under the project's deployment directory. Package recreates that
 * folder and writes one XML file per consumed service found in any module, unless the mode is
 * ExportModel. Any other phase does nothing. All file access goes through the injected
 * IFileSystem.
 */
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using System;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.DataBroker.Deployment
{
    [Service]
    public class DataBrokerDeploymentWorker : IDeploymentWorker
    {
        private readonly IFileSystem fileSystem;

        public DataBrokerDeploymentWorker(IFileSystem fileSystem) {
            this.fileSystem = fileSystem;
        }

        public void DoWork(DeploymentPhase phase, IProject project, DeploymentSettings settings, IProgressInfo info) {
            // Both phases build this path the same way, so Clean removes exactly the folder that
            // Package fills, for example DeploymentDir/model/service_feeds.
            var serviceFeedDirectory = Path.Combine(project.DeploymentDir, "model", "service_feeds");
            switch (phase) {
                case DeploymentPhase.Clean:
                    info.ReportMessage("Cleaning data broker files...");
                    CleanServiceFeedsFiles(serviceFeedDirectory);
                    break;
                case DeploymentPhase.Package:
                    // In ExportModel mode no feed files are generated, so the folder stays as
                    // Clean left it.
                    if (settings.Mode != DeploymentMode.ExportModel)
                    {
                        info.ReportMessage("Generating data broker files...");
                        GenerateServiceFeedFiles(project, serviceFeedDirectory);
                    }
                    break;
            }
        }

        /// <summary>
        /// A folder that does not exist is not an error; the method just does nothing.
        /// </summary>
        private void CleanServiceFeedsFiles(string serviceFeedDirectory) {
            if (fileSystem.DirectoryExists(serviceFeedDirectory))
            {
                fileSystem.DeleteDirectory(serviceFeedDirectory);
            }
        }
        /// <summary>
        /// The folder is created first if needed, so each write below has a target directory.
        /// Services come from every module category and are gathered into a list before any file is
        /// written.
        /// </summary>
        private void GenerateServiceFeedFiles(IProject project, string serviceFeedDirectory) {
            if (!fileSystem.DirectoryExists(serviceFeedDirectory))
            {
                fileSystem.CreateDirectory(serviceFeedDirectory);
            }

            var services = project.GetModules(ModuleCategory.All).SelectMany(m => m.GetDocuments<ConsumedKafkaService>()).ToList();
            foreach (var service in services) {
                this.SaveServiceFeedContent(serviceFeedDirectory, service);
            }
        }

        private void SaveServiceFeedContent(string serviceFeedDirectory, ConsumedKafkaService service) {
            // For module "Sales", service "Orders" and version "1.0", the name is
            // "Sales_Orders_1.0". It then goes through ReplaceInvalidChars, and ".xml" is added
            // after that.
            var fileName = service.GetModule().Name + "_" + service.Name + "_" + service.Version;
            fileName = fileName.ReplaceInvalidChars() + ".xml";

            var filePath = Path.Combine(serviceFeedDirectory, fileName);
            // An existing file is deleted before writing. If two services end up with the same
            // file name, the one written last replaces the other.
            if (this.fileSystem.FileExists(filePath))
            {
                this.fileSystem.DeleteFile(filePath);
            }

            this.fileSystem.WriteAllText(filePath, service.ServiceFeed);
        }
    }
}
