using System.Threading.Tasks;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Analytics
{
	/// <summary>
	/// This interface needs to be implemented by classes that wish to
	/// subscribe to the analytics events. You cannot send an event
	/// unless you have an instance of this class.
	/// </summary>
	[RegisterAll]
	public interface IAnalyticsEventListener
	{
		/// <summary>
		/// Receives each event after metadata has been attached.
		/// </summary>
		void Notify(AnalyticsEvent analyticsEvent);

		/// <summary>
		/// If a listener implementation buffers parts of the event but only flushes
		/// after a certain time or whatever, this method might be useful
		/// to ensure that all events are flushed ASAP (i.e. when closing the Modeler).
		/// </summary>
		Task FlushAsync();
	}
}
