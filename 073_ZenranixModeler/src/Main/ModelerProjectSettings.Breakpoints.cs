using System.Collections.Generic;
using Zenranix.Modeler.Microflows.Debugger;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Main
{
	/// <summary>
	/// The debugger's breakpoints of one project, saved with its settings.
	/// </summary>
	internal partial class ModelerProjectSettings
	{
		[JsonProperty] internal List<Breakpoint> Breakpoints { get; private set; } = new List<Breakpoint>();
	}
}
