/*
 * Serialises any response object to camel-case JSON and posts it to a web view, tagged with the
 * given action type.
 */
using Zenranix.DatabaseConnector.Library.Utilities;
using Zenranix.StudioPro.ExtensionsAPI.UI.WebView;

namespace Zenranix.DatabaseConnector.Extension.Utilities;

public static class PostMessageUtils
{
    public static void PostMessageToWebView<T>(T aResponseDTO, IWebView aWebViewBrowser, string actionType)
    {
        var json = JsonUtils.ConvertToCamelCaseJson(aResponseDTO);
        aWebViewBrowser.PostMessage(actionType, json);
    }
}
