/*
 * Loads a script into its own Jint engine and wraps it as a module whose exported functions can be
 * called from .NET. LoadModule sets up exports, module.exports and a console emulator, then runs
 * the script. On success it hands the same engine, export dictionary and its locking
 * ExecuteInEngine wrapper to a JavaScriptModule. Every later RunFunction call goes through that
 * wrapper, so calls on one engine are serialized and script failures come back as Result failures
 * instead of exceptions. GetStack turns caught exceptions into a short stack text.
 */
using Acornima;
using Jint;
using Jint.Native;
using Jint.Native.Object;
using Jint.Runtime;
using Jint.Runtime.Descriptors;
using Zenranix.Common.Util;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.WebUI.JSEngine.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace Zenranix.Modeler.WebUI.JSEngine.Execution
{
    class JavaScriptModule : IJavaScriptModule
    {
        /// <summary>
        /// Shared with the script, which fills it by assigning to exports while LoadModule runs it.
        /// </summary>
        private readonly Dictionary<string, object> exports;
        private readonly Engine engine;
        /// <summary>
        /// The locking, error-mapping wrapper created in LoadModule for this module's engine.
        /// </summary>
        private readonly Func<Func<JsValue>, Result<JsValue>> executeInEngine;
        private readonly IWidgetJsLogger widgetLogger;

        public JavaScriptModule(Dictionary<string, object> exports, Engine engine, Func<Func<JsValue>, Result<JsValue>> executeInEngine, IWidgetJsLogger widgetLogger)
        {
            this.exports = exports;
            this.engine = engine;
            this.executeInEngine = executeInEngine;
            this.widgetLogger = widgetLogger;
        }
        public bool ExportsFunction(string name)
        {
            // Only entries stored as this delegate type count as callable exports; other values,
            // such as numbers, report false.
            return exports.TryGetValue(name, out var ef) && ef is Func<JsValue, JsValue[], JsValue>;
        }

        public Result<object> RunFunction(string name, params object[] arguments)
        {
            // Throws if name is absent or not a function, so callers check ExportsFunction first.
            var jsFunc = (Func<JsValue, JsValue[], JsValue>)this.exports[name];
            var jsArgs = arguments.Select(this.ToJsValue).ToArray();
            // The measured time includes any wait for the engine lock.
            var sw = Stopwatch.StartNew();
            var res = this.executeInEngine(() => jsFunc(JsValue.Null, jsArgs));
            sw.Stop();
            // Successful calls taking 200 ms or more produce a warning in the widget log; failed
            // calls do not.
            if (res.Successful && sw.ElapsedMilliseconds >= 200)
            {
                var message = $"The execution of {name} took {sw.Elapsed.TotalMilliseconds} milliseconds";
                widgetLogger.Log(LogLevel.Warn, message);
            }

            // The JavaScript result is converted to a .NET object only on success; failures pass
            // through unchanged.
            return res.Then(x => x.ToObject());
        }

        /// <summary>
        /// Converts .NET arguments recursively: primitives and null directly, arrays element by
        /// element, and string-keyed dictionaries and any other object into plain JS objects.
        /// </summary>
        private JsValue ToJsValue(object o)
        {
            switch (o)
            {
                case bool b:
                    return JsValue.FromObject(this.engine, b);
                case int i:
                    return JsValue.FromObject(this.engine, i);
                case long l:
                    return JsValue.FromObject(this.engine, l);
                case double d:
                    return JsValue.FromObject(this.engine, d);
                case float f:
                    return JsValue.FromObject(this.engine, f);
                case string s:
                    return JsValue.FromObject(this.engine, s);
                case null:
                    return JsValue.FromObject(this.engine, o);
                case Array a:
                    return JsValue.FromObject(this.engine, a.Cast<object>().Select(this.ToJsValue).ToArray());
                case IDictionary<string, object> o2:
                    var jsObj = new JsObject(engine);
                    // Properties are writable, enumerable and configurable, like ordinary
                    // script-created properties.
                    o2.ForEach(p => jsObj.FastSetProperty(p.Key, new PropertyDescriptor(this.ToJsValue(p.Value), true, true, true)));
                    return jsObj;
            }

            {
                var jsObj = new JsObject(engine);
                // The fallback reflects public properties into a new object, so new { A = 1, B =
                // "x" } becomes { A: 1, B: "x" }; nested values go through the same conversion.
                o.GetType().GetProperties().ForEach(p => jsObj.FastSetProperty(p.Name, new PropertyDescriptor(this.ToJsValue(p.GetValue(o)), true, true, true)));
                return jsObj;
            }
        }
    }

    interface IJavaScriptEngine
    {
        Result<IJavaScriptModule> LoadModule(string scriptContent, IWidgetJsLogger widgetLogger);
    }

    interface IJavaScriptModule
    {
        bool ExportsFunction(string name);
        Result<object> RunFunction(string name, params object[] arguments);
    }

    [Service]
    class JavaScriptEngine : IJavaScriptEngine
    {
        /// <summary>
        /// In seconds; stays 5 when the option is missing or not an integer.
        /// </summary>
        private readonly int timeoutSeconds = 5;

        public JavaScriptEngine(IOptionProvider provider)
        {
            if (int.TryParse(provider.Options.GetOptionValue<JavaScriptTimeoutOption>(), out var t))
            {
                this.timeoutSeconds = t;
            }
        }

        public Result<IJavaScriptModule> LoadModule(string scriptContent, IWidgetJsLogger widgetLogger)
        {
            // Each module gets a fresh engine, limited to a call depth of 100 and to
            // timeoutSeconds per execution.
            var engine = new Engine(opt => opt.LimitRecursion(100).TimeoutInterval(TimeSpan.FromSeconds(this.timeoutSeconds)));
            var exports = new Dictionary<string, object>();

            engine.SetValue("exports", exports);
            // Lets scripts write module.exports.name as well; both paths reach the same
            // dictionary.
            engine.SetValue("module", new { exports });

            var console = new ConsoleEmu(widgetLogger, engine);
            engine.SetValue("console", console);

            return ExecuteInEngine(() => engine.Execute(scriptContent)).Then(c => (IJavaScriptModule)new JavaScriptModule(exports, engine, ExecuteInEngine, widgetLogger));

            // Holds the engine lock for the whole call, so concurrent calls on one module run one
            // at a time.
            Result<T> ExecuteInEngine<T>(Func<T> jsFunction)
            {
                lock (engine)
                {
                    try
                    {
                        // Resetting the call stack and constraints before each call makes the
                        // timeout and recursion limit count from this call rather than from
                        // earlier ones.
                        engine.Advanced.ResetCallStack();
                        engine.Constraints.Reset();
                        return jsFunction();
                    }
                    catch (ParseErrorException ex)
                    {
                        return Result.Failure<T>("JavaScript compilation error: {0} at line {1}", ex.Description, ex.LineNumber);
                    }
                    catch (JavaScriptException ex)
                    {
                        return Result.Failure<T>(ex, "JavaScript threw error: {0} at line {1}", ex.Message, ex.Location.Start.Line);
                    }
                    catch (RecursionDepthOverflowException ex)
                    {
                        return Result.Failure<T>(ex, "A recursion depth overflow occurred");
                    }
                    catch (TimeoutException)
                    {
                        // Reports the configured limit with singular or plural wording.
                        return Result.Failure<T>(Localizations.I18nPlural("The execution has been terminated because it took more than {0} second to complete.",
                            "The execution has been terminated because it took more than {0} seconds to complete.", this.timeoutSeconds, this.timeoutSeconds));
                    }
                    catch (Exception ex)
                    {
                        // Any other exception is still returned as a failure, so LoadModule and
                        // RunFunction do not throw from script execution.
                        return Result.Failure<T>(ex, "Error happened during JavaScript execution: " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Gives a stack text for display: the script stack for JavaScript errors, the last 10 call
        /// chain entries for recursion overflow, the .NET stack for other exceptions, and null for
        /// null.
        /// </summary>
        public static string GetStack(Exception exception)
        {
            switch (exception)
            {
                case JavaScriptException javaScriptException:
                    return javaScriptException.StackTrace;

                case RecursionDepthOverflowException recursionDepthOverflowException:
                    // Example: a chain of 12 functions joined by "->" keeps only the last 10, in
                    // their original order.
                    var callChain = Enumerable.Reverse(recursionDepthOverflowException.CallChain.Split(new[] { "->" }, StringSplitOptions.None)).Take(10).Reverse().Separated("->");
                    return "Call chain (last 10): " + callChain;

                case Exception ex:
                    return ex.StackTrace;

                default:
                    return null;
            }
        }        
    }

    [Service]
    public class JavaScriptTimeoutOption : IOptionDefinition
    {
        /// <summary>
        /// Command-line option read by the JavaScriptEngine constructor as whole seconds; marked
        /// hidden.
        /// </summary>
        public string Name => "java-script-timeout";
        public string Description => "The maximum allowed execution time of JavaScript";
        public bool TakesValue => true;
        public bool IsHidden => true;
    }
}
