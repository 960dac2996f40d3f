using Generic.DI.Attributes;

using System;
using System.Net;
using System.Security;


namespace Zenranix.Modeler.Utility
{

	/// <summary>
	/// Defines an interface which takes care of Web connections through proxy server,
	/// its credential and of PAC (Proxy Auto-Config) file.
	///
	/// This interface defines a set of methods related to two purposes:
	/// - Determination of proxies (through PAC) for a Zenranix model service.
	/// - Cache and store informatoin about HTTP authentaction for connections using
	/// proxy servers
	///  
	/// </summary>
	public interface IWebProxyManager
	{

		/// <summary>
		/// Based on the given URI, consisting of host, scheme and query fragments,
		/// this method tries to find a possible matching proxy.
		/// 
		/// It might be a bit slow, since it invokes OS specific routines to determine whether
		/// there's a proper rule defined for the URI argument.
		/// </summary>
		Uri GetProxyForUrl (Uri destination);

		/// <summary>
		/// This methods tells whether the HTTP connection was determined to require an authentication
		/// for accessing the proxy server
		/// </summary>
		/// <param name="uri">The ProxyService uri in case basic authentication has already been applied</param>
		bool IsProxyAuthenticationRequired (Uri uri);

		/// <summary>
		/// Using the .NET default Credential mechanism allows to pass a Username and password
		/// for a given URI. The .NET WebRequest class will use this pair to handle basic authentication
		/// on any HTTP request.
		/// </summary>
		void SetDefaultCredentials (String username, SecureString securePassword);

		/// <summary>
		/// Returns what SetDefaultCredentials stored, so it is only useful after that call.
		/// </summary>
		ICredentials GetDefaultCredentials ();
	}

}
