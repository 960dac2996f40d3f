/*
 * Adds each jar found in the project's user-lib folder to the BOM by handing it, together with the
 * BOM, to AddJar.
 */
using CycloneDX.Models;
using Zenranix.Governance.Api.Scanning;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Governance.Java.Jar;
using Zenranix.Modeler.Governance.Java.UserLib;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Governance.Java.Scanners
{
    [Service]
    internal partial class UserLibScanner : IAppScanner
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        public string Name => "User lib jar scanner";

        private readonly IJarManifestFileReader manifestFileReader;

        public UserLibScanner(IJarManifestFileReader manifestFileReader)
        {
            this.manifestFileReader = manifestFileReader;
        }

        public void Execute(Bom bom, IProject project)
        {
            var userLib = new UserLibRepository(manifestFileReader, project.ProjectDir);

            // The repository is created per call, so the folder is listed afresh on each Execute.
            // GetJars then returns the list it cached for that repository.
            foreach (var jar in userLib.GetJars())
            {
                AddJar(bom, jar);
            }
        }
    }
}
