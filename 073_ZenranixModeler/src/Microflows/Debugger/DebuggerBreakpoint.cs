/*
 * Builds what the debugger receives for one breakpoint and serializes the object ID as object_id.
 * Create returns null when there is no object. For a nanoflow it writes the condition as JSON
 * through IExpressionWriter and parses that text into a JObject for NanoflowBreakpoint. Otherwise
 * it passes the condition's text, or an empty string when there is none, to MicroflowBreakpoint.
 */
using Zenranix.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Text;

namespace Zenranix.Modeler.Microflows.Debugger
{
	public abstract class DebuggerBreakpoint
	{
		protected DebuggerBreakpoint(string objectID)
		{
			ObjectID = objectID;
		}

		[JsonProperty("object_id"), UsedImplicitly]
		private string ObjectID { get; set; }

		public static DebuggerBreakpoint Create([CanBeNull] IMicroflowObject microflowObj, [CanBeNull] MicroflowExpression condition)
		{
			if (microflowObj == null) { return null; }
			var microflow = microflowObj.GetMicroflow();
			var microflowName = microflowObj.GetMicroflow().Identifier.ToString();
			if (microflow is Nanoflow)
			{
				var jsonBuilder = new StringBuilder();
				using (var sw = new StringWriter(jsonBuilder))
				using (var writer = new JsonTextWriter(sw))
				{
					Utility.DIContainer.ServiceLocator.Resolve<IExpressionWriter>().Write(condition, writer);
				}
				return new NanoflowBreakpoint(microflowName, microflowObj.ID.ToString(), JObject.Parse(jsonBuilder.ToString()));
			}
			return new MicroflowBreakpoint(microflowName, microflowObj.ID.ToString(), condition?.ToString() ?? string.Empty);
		}
	}
}
