namespace Zenranix.Modeler.Dependencies
{
	using System.Collections.Generic;

	using Zenranix.Modeler.Core;
	using Zenranix.Modeler.Utility;

	/// <summary>
	/// Interface for finding dependency candidates in a project for an IModule
	/// </summary>
	public interface IDependencyCandidateFinder
	{
		/// <summary>
		/// Gets the dependency candidates.
		/// </summary>
		/// <param name="module">The module for which to find dependency candidates</param>
		/// <returns>List of candidate strings</returns>
		IEnumerable<string> GetDependencyCandidates(IModule module);
	}
}
