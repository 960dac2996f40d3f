/*
 * Adds a WebViewSpec for the URL to the group and returns it, so callers can chain settings such
 * as Height.
 */
namespace Zenranix.Modeler.UIFramework.WebView
{
    public static class GroupUtil
    {
        public static WebViewSpec AddWebView(this IGroup grp, string url)
        {
            var el = new WebViewSpec(url);
            grp.Elements.Add(el);

            return el;
        }
    }
}
