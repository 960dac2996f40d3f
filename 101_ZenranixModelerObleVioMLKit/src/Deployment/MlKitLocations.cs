/*
 * Builds the two ML kit folder paths by appending fixed names: mlsource under the project
 * directory for model sources, and ml under the deployment directory for deployed copies.
 */
using System.IO;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.ObleVio.MLKit.Deployment
{
    public static class MlKitLocations
    {
        private const string ML_SOURCE_DIRECTORY = "mlsource";
        private const string ML_DEPLOYMENT_DIRECTORY = "ml";
        public static string GetMLSourceDirectory(IProject project)
        {
            return Path.Combine(project.ProjectDir, ML_SOURCE_DIRECTORY);
        }
        public static string GetDeploymentDirectory(IProject project)
        {
            return Path.Combine(project.DeploymentDir, ML_DEPLOYMENT_DIRECTORY);
        }
        
        /// <summary>
        /// Gives the bare folder name only, not a full path.
        /// </summary>
        public static string GetMLSourceDirectoryName()
        {
            return ML_SOURCE_DIRECTORY;
        }
    }
}
