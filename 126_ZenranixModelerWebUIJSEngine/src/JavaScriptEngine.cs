/*
 * Runs widget JavaScript modules in a Jint engine and returns C# delegates for the functions they
 * export. LoadWidgetJsModule builds one engine per module with recursion and time limits. It
 * exposes CommonJS-style exports and module.exports objects plus a console emulation, runs the
 * script once, then wraps each exported function. The initial run and every later call go through
 * the local Eval helper, which resets the engine limits, turns each failure into a log entry and a
 * default result, and warns about slow calls. ConsoleEmu sends console output from scripts to the
 * same log callback.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Esprima;
using Jint;
using Jint.Native;
using Jint.Native.Object;
using Jint.Runtime;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.WebUI.JSEngine.Parameters;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.WebUI.JSEngine
{
    [Service]
    internal class JavaScriptEngine : IJavaScriptEngine
    {
        /// <summary>
        /// Default limit in seconds, kept when the timeout option is absent or is not an integer.
        /// </summary>
        private readonly int timeoutSeconds = 5;
        public JavaScriptEngine(IOptionProvider provider)
        {
            // An option value of "10" gives a 10-second limit, while "abc" or a missing value
            // leaves the default of 5.
            if (int.TryParse(provider.Options.GetOptionValue<JavaScriptTimeoutOption>(), out var j))
                timeoutSeconds = j;
        }

        /// <summary>
        /// Loads a widget from a JS module, returns bindings for the widget's functions.
        /// </summary>
        public IDictionary<string, Func<IEnumerable<JsParameter>, JsValue>> LoadWidgetJsModule(string scriptContent,
            string scriptName, Action<(LogLevel LogLevel, string Text, string Details)> logCallback)
        {
            // A null script gives null, the same result the caller gets when the script fails to
            // run.
            if (scriptContent == null)
                return null;
            
            // A new engine per module keeps the globals of different modules apart; the timeout is
            // fixed here from timeoutSeconds, and call depth is capped at 100.
            var engine = new Engine(opt => opt
                .LimitRecursion(100)
                .TimeoutInterval(TimeSpan.FromSeconds(timeoutSeconds))
            );
            
            // The same dictionary is reachable as both exports and module.exports, so properties
            // the script sets on either one land here and are read after execution.
            var moduleExports = new Dictionary<string, object>();
            engine.SetValue("exports", moduleExports);
            engine.SetValue("module", new {exports = moduleExports});
            var console = new ConsoleEmu(logCallback, engine);
            engine.SetValue("console", console);
            
            // The top-level script runs once with no slow-execution warning; any error is logged
            // and leaves the default result false.
            bool scriptRunSuccessful = Eval(() =>
            {
                engine.Execute(scriptContent);
                return true;
            }, false);

            if (!scriptRunSuccessful)
                return null;

            var wrappedExports = new Dictionary<string, Func<IEnumerable<JsParameter>, JsValue>>();
            
            // Only entries of type Func<JsValue, JsValue[], JsValue> are wrapped; entries of any
            // other type are skipped and are absent from the result.
            foreach (var exportName in moduleExports.Keys)
            {
                if (moduleExports[exportName] is Func<JsValue, JsValue[], JsValue> originalFunction)
                {
                    // Each call converts its parameters against this same engine and runs the
                    // function with a null this. Because the engine is shared, state left by the
                    // module script stays visible to later calls.
                    wrappedExports[exportName] = parameters =>
                        Eval(() => originalFunction(JsValue.Null, parameters.Select(param => param.Convert(engine)).ToArray()), true);
                }
            }
            
            return wrappedExports;

            // Local helper used by the load and by every exported call; it captures engine,
            // logCallback and scriptName, so it belongs to this one module.
            T Eval<T>(Func<T> jsFunction, bool reportSlowExecution)
            {
                var sw = new Stopwatch();
                try
                {
                    sw.Start();
                    // The call stack and timeout ticks are reset before each run, so the recursion
                    // and time limits apply per call instead of adding up across calls.
                    engine.ResetCallStack();
                    engine.ResetTimeoutTicks();
                    return jsFunction();
                }
                catch (ParserException parserException)
                {
                    logCallback((LogLevel.Error, $"JavaScript compilation error: {parserException.Description} at line {parserException.LineNumber} ({scriptName})", null));
                }
                catch (JavaScriptException javaScriptException)
                {
                    var text = $"JavaScript threw error: {javaScriptException.Message} at line {javaScriptException.LineNumber} ({scriptName})";
                    logCallback((LogLevel.Error, text, javaScriptException.CallStack));
                }
                catch (RecursionDepthOverflowException recursionException)
                {
                    // Keeps only the last ten frames: a chain of 100 "f" entries joined by "->" is
                    // reduced to ten "f" joined back with "->".
                    var callChainLastT = recursionException.CallChain.Split(new [] {"->"}, StringSplitOptions.None).TakeLast(10);
                    var callChainLast10 = callChainLastT.Separated("->");
                        
                    logCallback((LogLevel.Error, 
                        $"A recursion depth overflow occurred ({scriptName})",
                        $"Call chain (last 10): {callChainLast10}"));
                    // Clearing the flag stops the finally block from adding a slow-execution
                    // warning on top of the error already logged; the timeout case below does the
                    // same.
                    reportSlowExecution = false;
                }
                catch (TimeoutException)
                {
                    // With the default of 5 this reads "more than 5 seconds"; the plural form is
                    // used whenever timeoutSeconds is not 1.
                    logCallback((LogLevel.Error, $"The execution has been terminated because it took more than {timeoutSeconds} {"second".PluralizeIf(timeoutSeconds != 1)} to complete. ({scriptName})", null));
                    reportSlowExecution = false;
                }
                catch (Exception e)
                {
                    logCallback((LogLevel.Error, $"Error happened during JavaScript execution: {e.Message} ({scriptName})", e.StackTrace));
                }
                finally
                {
                    sw.Stop();
                
                    // A warnings is logged if execution takes too long
                    if (reportSlowExecution && sw.ElapsedMilliseconds >= 200)
                    {
                        var text = $"The execution took {sw.Elapsed.TotalMilliseconds} milliseconds ({scriptName})";
                        logCallback((LogLevel.Warn, text, null));
                    }
                }

                // Reached only after an exception was caught, so a failed load returns false and a
                // failed exported call returns a null JsValue.
                return default;
            }
        }
        
        /// <summary>
        /// Object set as the global console; it keeps the engine so it can JSON-stringify values
        /// that are not strings.
        /// </summary>
        private class ConsoleEmu
        {
            private readonly Action<(LogLevel LogLevel, string Text, string Details)> logCallback;
            private readonly Engine engine;

            public ConsoleEmu(Action<(LogLevel LogLevel, string Text, string Details)> logCallback, Engine engine)
            {
                this.logCallback = logCallback;
                this.engine = engine;
            }

            [UsedImplicitly]
            public void Log(params JsValue[] logLines)
            {
                // Each argument becomes its own log entry, so console.log("a", 1) produces two
                // Info entries, "a" and "1".
                foreach (var line in logLines)
                {
                    logCallback((LogLevel.Info, ParseData(line), null));
                }
            }

            [UsedImplicitly]
            public void Warn(params JsValue[] logLines)
            {
                foreach (var line in logLines)
                {
                    logCallback((LogLevel.Warn, ParseData(line), null));
                }
            }

            [UsedImplicitly]
            public void Error(params JsValue[] logLines)
            {
                foreach (var line in logLines)
                {
                    logCallback((LogLevel.Error, ParseData(line), null));
                }
            }

            /// <summary>
            /// Converts a value passed to the JavaScript console to text
            /// </summary>
            private string ParseData(JsValue data)
            {
                // Strings pass through without quotes.
                if (data.IsString())
                    return data.AsString();

                // Arrays are flattened recursively and joined with ", ": [1, [2, "a"]] becomes "1,
                // 2, a", and strings inside lose their quotes.
                if (data.IsArray())
                    return data.AsArray().GetEnumerator().AsEnumerable().Select(ParseData).Separated(", ");

                // Everything else goes through JSON.stringify; values it cannot represent, such as
                // undefined or functions, give undefined and fall back to ToString().
                var json = engine.Json.Stringify(JsValue.Null, new[] {data});
                return json.IsUndefined() ? data.ToString() : json.AsString();
            }
        }
    }
    
    /// <summary>
    /// Command-line option read by the JavaScriptEngine constructor; it takes a value, the number
    /// of seconds, and is marked hidden.
    /// </summary>
    [Service]
    public class JavaScriptTimeoutOption : IOptionDefinition
    {
        public string Name => "java-script-timeout";
        public string Description => "The maximum allowed execution time of JavaScript";
        public bool TakesValue => true;
        public bool IsHidden => true;
    }
}
