using Zenranix.Modeler.Utility.Profiling;

namespace Zenranix.Modeler.Deployment
{
	internal static class DeploymentPerformanceLoggerUtil
	{
		/// <summary>
		/// Maps each deployment phase one-to-one to its performance log definition. An unlisted
		/// phase maps to the enum default rather than throwing, so new phases must be added here or
		/// they are logged under that default.
		/// </summary>
		public static DeploymentPhasePerformanceLogDefinition ConvertDeploymentPhaseToPerformanceLogDefinition(
			DeploymentPhase phase) =>
			phase switch
			{
				DeploymentPhase.Init => DeploymentPhasePerformanceLogDefinition.DeploymentPhaseInit,
				DeploymentPhase.CheckPrerequisites => DeploymentPhasePerformanceLogDefinition.DeploymentPhaseCheckPrerequisites,
				DeploymentPhase.Clean => DeploymentPhasePerformanceLogDefinition.DeploymentPhaseClean,
				DeploymentPhase.TransformModel => DeploymentPhasePerformanceLogDefinition.DeploymentPhaseTransformModel,
				DeploymentPhase.GenerateFiles => DeploymentPhasePerformanceLogDefinition.DeploymentPhaseGenerateFiles,
				DeploymentPhase.BeforeBuild => DeploymentPhasePerformanceLogDefinition.DeploymentPhaseBeforeBuild,
				DeploymentPhase.Build => DeploymentPhasePerformanceLogDefinition.DeploymentPhaseBuild,
				DeploymentPhase.AfterBuild => DeploymentPhasePerformanceLogDefinition.DeploymentPhaseAfterBuild,
				DeploymentPhase.Bundle => DeploymentPhasePerformanceLogDefinition.DeploymentPhaseBundle,
				DeploymentPhase.CreateMda => DeploymentPhasePerformanceLogDefinition.DeploymentPhaseCreateMda,
				DeploymentPhase.Finalize => DeploymentPhasePerformanceLogDefinition.DeploymentPhaseFinalize,
				_ => default
			};
	}
}
