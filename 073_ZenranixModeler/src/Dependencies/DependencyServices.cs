/*
 * Declares two services: one lists dependency candidates for a module as strings, and the other
 * collects file paths from a directory relative to a project directory.
 */
#nullable disable
using System.Collections.Generic;

namespace Zenranix.Modeler.Dependencies
{
	public interface IDependencyCandidateFinder
	{
		IEnumerable<string> GetDependencyCandidates(Zenranix.Modeler.Core.IModule module);
	}

	public interface IFilesCollector
	{
		IEnumerable<string> CollectFiles(string directory, string projectDir);
	}
}
