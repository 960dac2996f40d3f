/*
 * Turns application events into analytics events and passes them to every injected listener,
 * logging failures instead of throwing them to the caller. The two microflow methods build the
 * event with the creator and hand it to Register, and FlushAsync asks each listener to flush. A
 * nested adapter exposes an application event's type and fields in the form the analytics factory
 * consumes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using System;
using Zenranix.Modeler.Analytics.ApplicationEvents;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
	[Service]
	public class MicroflowApplicationEventRegistry : IMicroflowEventRegistry
	{
		private readonly IAnalyticsEventFactory analyticsEventFactory;
		private readonly IEnumerable<IAnalyticsEventListener> analyticsEventListeners;
		private readonly ILogManager logManager;
		private readonly IMicroflowApplicationEventCreator microflowApplicationEventCreator;

		public MicroflowApplicationEventRegistry(IAnalyticsEventFactory analyticsEventFactory, IEnumerable<IAnalyticsEventListener> analyticsEventListeners, ILogManager logManager, IMicroflowApplicationEventCreator microflowApplicationEventCreator)
		{
			this.analyticsEventFactory = analyticsEventFactory;
			this.analyticsEventListeners = analyticsEventListeners;
			this.logManager = logManager;
			this.microflowApplicationEventCreator = microflowApplicationEventCreator;
		}

		/// <summary>
		/// If the factory returns null, no listener is notified. Any exception from the factory or
		/// the adapter is logged here and not rethrown.
		/// </summary>
		public async Task Register(IApplicationEvent applicationEvent)
		{

			try
			{
				var analyticsEvent = this.analyticsEventFactory.Create(new ApplicationAnalyticsEvent(applicationEvent));
				if (analyticsEvent != null)
				{
					// NotifyListener catches each listener's own failure, so one throwing listener
					// does not stop the rest from being notified.
					await Task.WhenAll(this.analyticsEventListeners.Select(listener => this.NotifyListener(listener, analyticsEvent)));
				}
			}
			catch (Exception ex)
			{
				this.LogError("Error while trying to register application event.", ex);
			}
		}

		public async Task RegisterMicroflowObjectDeleted(Guid deletedObjectId, IDocument containingDocument)
		{
			try
			{
				// Only failures while building the event reach this catch, because Register
				// handles its own.
				var nsApplicationEvent = this.microflowApplicationEventCreator.GetDeleteApplicationEvent(deletedObjectId, containingDocument);
				await Register(nsApplicationEvent);
			}
			catch (Exception ex)
			{
				this.LogError("Error while registering microflow object deleted event", ex);
			}
		}

		public async Task RegisterMicroflowObjectCreated(IMicroflowObject microflowObject)
		{
			try
			{
				var nsApplicationEvent = this.microflowApplicationEventCreator.GetCreateApplicationEvent(microflowObject);
				await Register(nsApplicationEvent);
			}
			catch (Exception ex)
			{
				LogError("Error while registering microflow object created event", ex);
			}
		}

		/// <summary>
		/// Unlike the register methods this has no try/catch, so a failed flush in any listener
		/// surfaces in the returned task.
		/// </summary>
		public Task FlushAsync()
		{
			return Task.WhenAll(this.analyticsEventListeners.Select(listener => listener.FlushAsync()));
		}

		private async Task NotifyListener(IAnalyticsEventListener listener, AnalyticsEvent analyticsEvent)
		{
			try
			{
				// Notify is synchronous and the awaited task is already complete, so each call
				// runs while WhenAll enumerates the Select, and listeners are notified one after
				// another.
				listener.Notify(analyticsEvent);
				await Task.CompletedTask;
			}
			catch (Exception ex)
			{
				this.LogError("Error while trying to register application event.", ex);
			}
		}

		private void LogError(string message, Exception e)
		{
			var logger = logManager.GetCurrentClassLogger();
			logger.Log(LogLevel.Error, message, e);
		}

		/// <summary>
		/// The application event as the analytics event the factory takes: its type and its fields.
		/// </summary>
		private sealed class ApplicationAnalyticsEvent : IAnalyticsEvent
		{
			private readonly IApplicationEvent applicationEvent;

			public ApplicationAnalyticsEvent(IApplicationEvent applicationEvent) => this.applicationEvent = applicationEvent;

			public string EventType => applicationEvent.ApplicationEventType;

			/// <summary>
			/// Copies the event's pairs into a new Dictionary for the interface's return type; a
			/// repeated key in the source would make ToDictionary throw, and that exception ends in
			/// Register's catch.
			/// </summary>
			public Dictionary<string, string?> ToDictionary() => applicationEvent.ToDictionary().ToDictionary(kv => kv.Key, kv => kv.Value);
		}
	}
}
