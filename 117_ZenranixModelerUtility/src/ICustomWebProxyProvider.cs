using System;
using Generic.DI.Attributes;

namespace Zenranix.Modeler.Utility
{
	/// <summary>
	/// Provides a proxy for a destination on platforms that support it.
	/// </summary>
	[RegisterAll]
	public interface ICustomWebProxyProvider
	{
		/// <summary>
		/// Check this before GetProxyForUri; the proxy lookup is only meaningful where the platform
		/// supports it.
		/// </summary>
		bool IsPlatformSupported { get; }

		/// <summary>
		/// Returns the proxy to use for reaching the given destination.
		/// </summary>
		Uri GetProxyForUri(Uri destination);
	}
}
