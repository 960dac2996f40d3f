/*
 * Runs the IProcess exposed by Process; Run returns a boolean outcome.
 */
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using System;

namespace Zenranix.Modeler.Utility.Progress {
	public interface IProcessRunner {
		bool Run();
		IProcess Process { get; }
	}

}
