using System;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebServer
{
    public interface IModelerWebServer
    {
        /// <summary>
        /// port is nullable and optional, so callers may leave the port unspecified; isBackground
        /// defaults to true.
        /// </summary>
        void Init(int? port = null, bool isBackground = true);

        /// <summary>
        /// Provides a full file url for a static file inside the modeler. The file must be accessible as embedded resource through
        /// <seealso cref="Zenranix.Modeler.Utility.Reflection.Resources"/>
        /// </summary>
        /// <param name="path">server path for the required resource</param>
        string GetUrl(string path);

        //Assume url with parameters
        UriBuilder GetFullUriBuilder(string path, IReadOnlyDictionary<string, object> initialData = null);

        #nullable enable annotations
        /// <summary>
        /// Takes string query parameters, whereas GetUIComponentUrl takes object initial data. New
        /// callers should use GetUIComponentUrl, as the Obsolete prefix indicates.
        /// </summary>
        string ObsoleteGetUIComponentUrl(string uiComponentName, string uiEntryPoint, IReadOnlyDictionary<string, string>? queryStringParameters = null);

        /// <summary>
        /// Gets a url that serves a page in order to show UI components
        /// </summary>
        /// <param name="uiComponentName">Name of the component that will be loaded. Has to be embedded as resource. E.g. BundledComponentFooter.micro.html</param>
        /// <param name="uiEntryPoint">Entrypoint for the custom component in GUI MPR</param>
        /// <param name="initialData">Initial data to be sent to the UI-components (e.g. document, microflow) </param>
        /// <returns>A url to be used for navigation </returns>
        string GetUIComponentUrl(string uiComponentName, string uiEntryPoint, IReadOnlyDictionary<string, object>? initialData = null);
        #nullable restore annotations
    }
}
