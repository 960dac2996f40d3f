/*
 * Proxy choice; only DefaultProxy has a Description label.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Integration
{
	public enum RequestProxyType
	{
		[Description("Use app settings (default)")]
		DefaultProxy,

		Override,
		NoProxy
	}
}
