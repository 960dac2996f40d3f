using System;
using System.Collections.Generic;
using Jint.Native;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.WebUI.JSEngine.Parameters;

namespace Zenranix.Modeler.WebUI.JSEngine
{
    /// <summary>
    /// Contract for running a widget script. Each exported function takes parameters that convert
    /// themselves for the engine and returns the raw script value.
    /// </summary>
    interface IJavaScriptEngine
    {
        /// <summary>
        /// Executes the given script content, then returns the exported module properties.
        /// </summary>
        /// <param name="scriptContent">The script content.</param>
        /// <param name="scriptName">The name of the script.</param>
        /// <param name="logCallback">Function that receives parsed console logging calls.</param>
        /// <returns>The dictionary of properties returned by the module.</returns>
        IDictionary<string, Func<IEnumerable<JsParameter>, JsValue>> LoadWidgetJsModule(string scriptContent, string scriptName, Action<(LogLevel logLevel, string message, string origin)> logCallback);
    }
}
