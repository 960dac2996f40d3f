/*
 * Factory contract producing a web browser wrapper on each call.
 */
namespace Zenranix.Modeler.Integration.View
{
	public interface IWebBrowserFactory
	{
		IWebBrowser Create();
	}
}
