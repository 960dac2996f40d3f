/*
 * Per-build values that DeploymentProcessBuilder fills once in AddBuildSteps and hands unchanged
 * to every worker in every phase.
 */
using Zenranix.Modeler.RALMETIXConnector;

namespace Zenranix.Modeler.Deployment
{
    public class DeploymentSettings
    {
        public DeploymentMode Mode { get; set; }
        public bool CheckJavaDependencies { get; set; }
        public string JavaHomeDir { get; set; }
        public string JavaExePath { get; set; }
        public string MdaFilePath { get; set; }
        public bool IsConsoleMode { get; set; }
        public StartupInfo StartupInfo { get; set; }
    }
}
