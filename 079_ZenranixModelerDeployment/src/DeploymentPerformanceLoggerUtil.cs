/*
 * Maps each DeploymentPhase member to the performance log definition of the same name, for timing
 * deployment phases.
 */
using Zenranix.Modeler.Utility.Profiling;

namespace Zenranix.Modeler.Deployment
{
	internal static class DeploymentPerformanceLoggerUtil
	{
		/// <summary>
		/// There is one arm for each of eleven phases. For example, DeploymentPhase.Build gives the
		/// Build definition. Any other value, such as a member added later or a cast integer, falls
		/// to the discard arm and returns the definition type's default value instead of throwing.
		/// </summary>
		public static DeploymentPhasePerformanceLogDefinition ConvertDeploymentPhaseToPerformanceLogDefinition(
			DeploymentPhase phase) =>
			phase switch
			{
				DeploymentPhase.Init => DeploymentPhasePerformanceLogDefinition.Init,
				DeploymentPhase.CheckPrerequisites => DeploymentPhasePerformanceLogDefinition.CheckPrerequisites,
				DeploymentPhase.Clean => DeploymentPhasePerformanceLogDefinition.Clean,
				DeploymentPhase.TransformModel => DeploymentPhasePerformanceLogDefinition.TransformModel,
				DeploymentPhase.GenerateFiles => DeploymentPhasePerformanceLogDefinition.GenerateFiles,
				DeploymentPhase.BeforeBuild => DeploymentPhasePerformanceLogDefinition.BeforeBuild,
				DeploymentPhase.Build => DeploymentPhasePerformanceLogDefinition.Build,
				DeploymentPhase.AfterBuild => DeploymentPhasePerformanceLogDefinition.AfterBuild,
				DeploymentPhase.Bundle => DeploymentPhasePerformanceLogDefinition.Bundle,
				DeploymentPhase.CreateMda => DeploymentPhasePerformanceLogDefinition.CreateMda,
				DeploymentPhase.Finalize => DeploymentPhasePerformanceLogDefinition.Finalize,
				_ => default
			};
	}
}
