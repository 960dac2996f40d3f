/*
 * Describes one action by name, documentation, return value and parameter list, all fixed by the
 * constructor.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.AppStoreConnector.Proxies
{
	public sealed class MxAppAction
	{
		public MxAppAction(string name, string documentation, IEnumerable<MxAppActionParameter> parameters, string returnValue)
		{
			this.Name = name;
			this.Documentation = documentation;
			// Keeps the caller's sequence reference without copying, so a lazy sequence is
			// re-enumerated on each read.
			this.Parameters = parameters;
			this.ReturnValue = returnValue;
		}

		public string Name { get; private set; }

		public string Documentation { get; private set; }

		public IEnumerable<MxAppActionParameter> Parameters { get; private set; }

		public string ReturnValue { get; private set; }
	}
}
