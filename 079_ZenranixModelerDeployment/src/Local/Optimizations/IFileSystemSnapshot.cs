using System.Collections.Generic;
using Zenranix.Modeler.Runners.Optimizations;

namespace Zenranix.Modeler.Deployment.Local.Optimizations {
	public interface IFileSystemSnapshot : ISnapshot {
		/// <summary>
		/// Set of changed file paths; duplicates collapse into one entry.
		/// </summary>
		HashSet<string> Changes { get; }
	}
}
