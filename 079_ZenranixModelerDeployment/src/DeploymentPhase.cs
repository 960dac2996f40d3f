using System.ComponentModel;

// NOTE: DeploymentPhase labels are used in Logs / ELK
namespace Zenranix.Modeler.Deployment
{
    /// <summary>
    /// Phases in the order listed; the Description texts are the labels used in logs, so changing
    /// them changes the logged values.
    /// </summary>
    public enum DeploymentPhase
    {
        [Description("Initialize")]
        Init,

        [Description("Check prerequisites")]
        CheckPrerequisites,

        [Description("Clean deployment directory")]
        Clean,

        [Description("Perform model transformations")]
        TransformModel,

        [Description("Generate deployment files")]
        GenerateFiles,

        [Description("Prepare deployment")]
        BeforeBuild,

        [Description("Build deployment structure")]
        Build,

        [Description("Finalize deployment structure")]
        AfterBuild,

        [Description("Bundle application")]
        Bundle,

        [Description("Compress deployment package")]
        CreateMda,

        /// <summary>The earlier name of <see cref="CreateMda"/>, which workers still switch on.</summary>
        Package = CreateMda,

        [Description("Clean up")]
        Finalize
    }
}
