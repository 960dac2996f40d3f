/*
 * Service-registered factory returning a new WebBrowserWrapper on every call.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
	[Service]
	public class WebBrowserFactory : IWebBrowserFactory
	{
		public IWebBrowser Create()
		{
			return new WebBrowserWrapper();
		}
	}
}
