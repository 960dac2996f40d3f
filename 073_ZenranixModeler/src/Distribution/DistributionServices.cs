/*
 * Declares distribution contracts. A feature reports its application type, and a service converts
 * a solution to app modules or sets module versions.
 */
#nullable disable
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Distribution
{
	/// <summary>
	/// The values are explicit from 0 to 2.
	/// </summary>
	public enum ApplicationType
	{
		Application = 0,
		Solution = 1,
		RedistributableSolution = 2
	}

	public interface IDistributionFeature
	{
		ApplicationType ApplicationType { get; }
	}

	public interface IDistributionService
	{
		/// <summary>
		/// Both methods return a Result that holds either Nothing or a DistributionError.
		/// </summary>
		Zenranix.Modeler.Utility.Result<Zenranix.Modeler.Utility.Nothing, DistributionError> ConvertSolutionToAppModules(IProject project);
		Zenranix.Modeler.Utility.Result<Zenranix.Modeler.Utility.Nothing, DistributionError> SetModulesVersion(IProject project, string version);
	}
}
