/*
 * Resolves a debug event's flow id and object id against the open project to build a paused
 * microflow for display.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Debugger
{
	[Service]
	class PausedMicroflowFactory : IPausedMicroflowFactory
	{
		private readonly IMicroflowRepository microflowRepository;

		public PausedMicroflowFactory([NotNull] IMicroflowRepository microflowRepository)
		{
			if (microflowRepository == null)
				throw new ArgumentNullException(nameof(microflowRepository));
			this.microflowRepository = microflowRepository;
		}

		public PausedMicroflow CreatePausedMicroflow(IDebugEvent debugEvent)
		{
			IMicroflowBase microflow = microflowRepository.GetMicroflow(debugEvent.MicroflowID);
			// Searches every microflow object in the flow for the event's object id. If the flow
			// or the object is not found, the object stays null and the names come from the event.
			IMicroflowObject microflowObject = microflow.Apply(
				mf => mf.GetAll<IMicroflowObject>().FirstOrDefault(obj => obj.ID == debugEvent.MicroflowObjectID),
				null);

			return new PausedMicroflow(debugEvent, microflow, microflowObject);
		}
	}
}
