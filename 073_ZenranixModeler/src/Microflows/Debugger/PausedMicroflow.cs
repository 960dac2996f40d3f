/*
 * Pairs a debug pause event with the flow and the flow object it points to. When either of them is
 * missing from the project, the display names fall back to the names carried in the event.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Debugger
{
	public class PausedMicroflow
	{
		public PausedMicroflow(IDebugEvent debugEvent, IMicroflowBase microflow, IMicroflowObject microflowObject)
		{
			DebugEvent = debugEvent;
			Microflow = microflow;
			MicroflowObject = microflowObject;
		}

		public IDebugEvent DebugEvent { get; private set; }
		public IMicroflowBase Microflow { get; private set; }
		public IMicroflowObject MicroflowObject { get; private set; }

		public System.Drawing.Image GetMicroflowImage()
		{
			return ImageRegistry.Get(Microflow);
		}

		public string GetMicroflowName()
		{
			return Microflow.Apply(mf => mf.Identifier.ToString(), DebugEvent.MicroflowName);
		}

		public string GetMicroflowObjectName()
		{
			return MicroflowObject.Apply(obj => Description.TypeAndName(obj), DebugEvent.MicroflowObjectName);
		}
	}
}
