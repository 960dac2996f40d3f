using System;

namespace Zenranix.Modeler.Utility.Session
{
	/// <summary>
	/// Provides session id.
	/// </summary>
	/// <remarks>It isn't guaranteed that unique id will be generated, but it is really unlikely</remarks>
	public interface ISessionIdProvider
	{
		/// <summary>
		/// Returns new session guid
		/// </summary>
		/// <returns>Session guid</returns>
		Guid GetSessionId();
	}
}
