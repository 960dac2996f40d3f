/*
 * A snapshot kind that exposes its changes as a set of Guid values.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Deployment.Local.Optimizations {
	public interface IModelSnapshot: ISnapshot {
		HashSet<Guid> Changes { get; }
	}
}
