/*
 * Deserialized list of debugger objects, converted into display values.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Microflows.Debugger
{
	[UsedImplicitly]
	public class GetListResult
	{
		[JsonProperty("objects")]
		private List<DebuggerObject> Objects
		{
			get; set;
		}

		public GetListResult()
		{
			Objects = new List<DebuggerObject>();
		}

		public IEnumerable<ObjectValue> GetObjects()
		{
			// Names are one-based while Index stays zero-based: the first object shows as "[1]"
			// with Index 0.
			return Objects.Select((obj, index) => new ObjectValue("[" + (index + 1) + "]", obj.ID, obj.Entity, obj.State) { Index = index });
		}
	}
}
