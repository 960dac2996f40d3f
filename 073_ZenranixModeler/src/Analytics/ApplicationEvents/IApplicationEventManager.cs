/*
 * Contracts for recording analytics events. There is a general Register method, plus helpers that
 * build events from problems, microflow changes, session starts and opened projects, and an
 * asynchronous flush. A separate contract records whether an experimental feature is enabled.
 */
using System.Threading.Tasks;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using System;

namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
	public interface IApplicationEventManager
	{
		void Register(IApplicationEvent applicationEvent);
		void RegisterConsistencyErrorStatus(IProblems problems);
		void RegisterMicroflowObjectDeleted(Guid deletedObjectId, IDocument containingDocument);
		void RegisterMicroflowObjectCreated(IMicroflowObject microflowObject);
		void RegisterSessionStart();
		void RegisterProjectOpened(IProject project);
		Task FlushAsync();
	}

	public interface IExperimentalOptionApplicationEventManager
	{
		void RegisterEvent(ExperimentalFeature feature, bool enabled);
	}
}
