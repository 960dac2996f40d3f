/*
 * A filter that yields the platform support reasons allowed under the given command-line options.
 */
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration
{
	[RegisterAll]
	public interface IPlaformSupportFilter
	{
		IEnumerable<Reason> AllowedReasons(IOptionProvider optionProvider);
	}
}
