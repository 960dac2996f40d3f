using System.Collections.Generic;

namespace Zenranix.StudioPro.ExtensionsAPI.Services
{
	/// <summary>
	/// Provides access to a user tracking service for the active Extension
	/// </summary>
	public interface IAnalyticsService
	{
		/// <summary>
		/// Sends an analytics event. 
		/// </summary>
		/// <param name="eventName">Name of the event.</param>
		/// <param name="eventData">Additional data to be sent along with the event (optional).</param>
		void SendEvent(string eventName, Dictionary<string, string> eventData = null);
	}
}
