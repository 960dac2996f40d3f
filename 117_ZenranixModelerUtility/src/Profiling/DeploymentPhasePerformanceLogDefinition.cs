/*
 * Deployment phase ids for performance logs, set explicitly from 510 through 522 with no gaps; a
 * new unnumbered member after the last would become 523.
 */
namespace Zenranix.Modeler.Utility.Profiling
{
    public enum DeploymentPhasePerformanceLogDefinition
    {
        Init = 510,
        CheckPrerequisites = 511,
        Clean = 512,
        TransformModel = 513,
        GenerateFiles = 514,
        BeforeBuild = 515,
        Build = 516,
        AfterBuild = 517,
        Bundle = 518,
        CreateMda = 519,
        Finalize = 520,
        SynchronizeWithFileSystem = 521,
        SaveModelToDeploymentDirectory = 522
    }
}
