using System.Collections.Generic;
using System.Text.Json;
using Zenranix.Modeler.RuntimeConnector;
using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// Runs the extensions' preview actions on the app that runs locally, through the IDE's runtime
    /// controller (which answers null while no app runs).
    /// </summary>
    [Service]
    public class RuntimeService : IRuntimeService
    {
        private readonly IRuntimeController runtimeController;

        public RuntimeService(IRuntimeController runtimeController)
        {
            this.runtimeController = runtimeController;
        }

        public JsonElement? ExecutePreviewAction(string actionName, IDictionary<string, string> parameters) =>
            runtimeController.ExecutePreviewAction(actionName, parameters);
    }
}
