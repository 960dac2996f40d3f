/*
 * Contract for the core steps of a deployment: checking for errors, preparing, cleaning the
 * deployment directory, writing files with or without local deployment, building the package at an
 * MDA path, compiling Java with optional cleanup of class files, and updating files. Only
 * CompileJava returns a Result; the other steps return nothing.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Deployment
{
    public interface ICoreDeploymentWork
    {
        /// <exception cref="UserException"></exception>
        /// <exception cref="System.PlatformNotSupportedException"></exception>
        void CheckForErrors(IProject project, DeploymentSettings settings, IProgressInfo info);

        void PrepareDeployment(IProject project, DeploymentSettings settings, IProgressInfo info);

        void CleanDeploymentDirectory(IProject project, DeploymentSettings settings, IProgressInfo info);

        void WriteFiles(IProject project, DeploymentSettings settings, IProgressInfo info, bool generateForLocalDeployment);

        void BuildDeploymentPackage(IProject project, string mdaFilePath, IProgressInfo info);

        Result CompileJava(IProject project, DeploymentSettings settings, IProgressInfo info, bool cleanClassFiles);

        void UpdateFiles(IProject project, IProgressInfo info);
    }
}
