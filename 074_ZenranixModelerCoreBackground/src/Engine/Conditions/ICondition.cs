/*
 * A gate on a job. Release receives an event with a UTC time and answers true or false.
 */
using System;
using Zenranix.Modeler.Core.Background.Events;

namespace Zenranix.Modeler.Core.Background.Engine.Conditions
{
	public interface ICondition
	{
		string WaitDescription { get; }
		bool Release(BackgroundEvent @event, DateTime utcTime);
	}
}
