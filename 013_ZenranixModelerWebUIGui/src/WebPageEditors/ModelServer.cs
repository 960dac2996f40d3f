/*
 * Serves custom widget package data to the page editor as a JSON string, building the
 * CustomWidgetsApi for the project only on the first request.
 */
using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Gui.WebPageEditors
{
    internal class ModelServer
    {
        private readonly Lazy<CustomWidgetsApi> customWidgetsApi;

        public ModelServer(IProject project)
        {
            // Lazy defers construction to the first call and, in its default mode, builds only one
            // instance even when called from several threads.
            this.customWidgetsApi = new Lazy<CustomWidgetsApi>(() => new CustomWidgetsApi(project));
        }

        /// <summary>
        /// Return the custom widget packages, as a JSON object.
        /// </summary>
        [UsedImplicitly]
        public string GetCustomWidgetPackages()
        {
            return this.customWidgetsApi.Value.GetCustomWidgetPackages();
        }
    }
}
