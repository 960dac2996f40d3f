/*
 * Acts as the console object scripts see: Log, Warn and Error map to info, warning and error
 * levels and all funnel into one private Log, which turns each argument into a string and hands it
 * to the widget logger.
 */
using System.Linq;
using Jint.Native.Object;
using Jint.Native;
using Jint.Native.Json;
using Jint;
using Zenranix.Modeler.WebUI.JSEngine.Logging;
using Zenranix.Modeler.WebUI.Util;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.JSEngine.Execution
{
    sealed class ConsoleEmu
    {
        private readonly IWidgetJsLogger widgetLogger;
        private readonly Engine engine;

        public ConsoleEmu(IWidgetJsLogger widgetLogger, Engine engine)
        {
            this.widgetLogger = widgetLogger;
            this.engine = engine;
        }

        [UsedImplicitly]
        public void Log(params JsValue[] logLines)
        {
            Log(LogLevel.Info, logLines);
        }

        [UsedImplicitly]
        public void Warn(params JsValue[] logLines)
        {
            Log(LogLevel.Warn, logLines);
        }

        [UsedImplicitly]
        public void Error(params JsValue[] logLines)
        {
            Log(LogLevel.Error, logLines);
        }

        private void Log(LogLevel logLevel, JsValue[] logLines)
        {
            // Checked first so that nothing is serialized while logging is off.
            if (!widgetLogger.IsLogging)
            {
                return;
            }

            // Each argument becomes its own log entry, so console.log("a", 1) yields two lines.
            foreach (var jsValue in logLines)
            {
                this.widgetLogger.Log(logLevel, this.ParseData(jsValue));
            }
        }
        private string ParseData(JsValue data)
        {
            if (data.IsUndefined())
            {
                return "undefined";
            }

            if (data.IsString())
            {
                return data.AsString();
            }

            if (data.IsArray())
            {
                // Elements are converted recursively and joined, so nested arrays flatten: [1, [2,
                // "x"]] becomes "1, 2, x".
                return data.AsArray().Select(ParseData).Separated(", ");
            }

            // Other values go through JSON serialization; when that yields undefined, for example
            // for a function, the value's own ToString text is used instead.
            var json = new JsonSerializer(this.engine).Serialize(data, JsValue.Undefined, JsValue.Undefined);
            return json.IsUndefined() ? data.ToString() : json.AsString();
        }
    }

}
