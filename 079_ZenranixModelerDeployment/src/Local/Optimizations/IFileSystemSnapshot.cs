/*
 * A snapshot kind that exposes its changes as a set of strings.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Deployment.Local.Optimizations {
	public interface IFileSystemSnapshot : ISnapshot {
		HashSet<string> Changes { get; }
	}
}
