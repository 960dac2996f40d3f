/*
 * Loads a JavaScript source into a Jint engine and returns a C# delegate that calls one named
 * exported function and turns its result into strings. The script runs once at load time, filling
 * an "exports" dictionary. The returned delegate reuses the same engine and console on every call.
 * Both the load and each call go through TryCatchJavascript, which sends script errors and
 * recursion overflows to the console object and yields null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jint;
using Jint.Native;
using Jint.Runtime;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.JSEngine
{
    [UsedImplicitly]
    public class JavascriptEngine
    {
        public static Func<string[]> LoadStringArrayFn(string scriptContent, string functionToExport, string fileName)
        {
            var console = new ConsoleEmu();
            // Recursion is capped at 100, so runaway scripts raise
            // RecursionDepthOverflowException, which TryCatchJavascript handles.
            var engine = new Engine(opt => { opt.LimitRecursion(100); }).SetValue("console", console);
            return TryCatchJavascript<Func<string[]>>(() =>
            {
                var exports = new Dictionary<string, object>();
                engine.SetValue("exports", exports);
                engine.Execute(scriptContent);
                // If the name is absent, exported stays null, fn fails the check below, and the
                // load returns null.
                exports.TryGetValue(functionToExport, out var exported);
                Func<JsValue, JsValue[], JsValue> fn = exported as Func<JsValue, JsValue[], JsValue>;
                if (fn != null)
                {
                    return () =>
                    {
                        Func<string[]> f = () =>
                        {
                            // The function is invoked with a null this and no arguments.
                            var result = fn(JsValue.Null, new JsValue[0]);
                            object[] value = result.ToObject() as object[];
                            if(value == null)
                            {
                                return null;
                            }
                            // Non-string elements are dropped, so a JS result of ["a", 1, "b"]
                            // yields ["a", "b"].
                            return value.OfType<string>().ToArray();
                        };
                        return TryCatchJavascript(f, console, fileName);
                    };
                }

                return null;
            }, console, fileName);
        }
        #region Private methods

        private static T TryCatchJavascript<T>(Func<T> fn, ConsoleEmu console, string jsFile)
        {
            try
            {
                return fn();
            }
            catch (JavaScriptException ex)
            {
                var errorMessage = $"Javascript threw error: {ex.Message} at {jsFile} line {ex.Location.Start.Line}:{ex.Location.Start.Column}";
                console.Error(errorMessage, ex.JavaScriptStackTrace);
            }
            catch (RecursionDepthOverflowException ex)
            {
                // Keeps only the last ten "->"-separated entries in their original order, so a
                // chain of 15 entries leaves entries 6 through 15.
                var callChain = Enumerable.Reverse(ex.CallChain.Split(new[] { "->" }, StringSplitOptions.None)).Take(10).Reverse().Separated("->");
                console.Error($"A recursion depth overflow occurred in {jsFile}", $"Call chain (last 10): {callChain}");
            }
            // Reached only after one of the two handled exceptions; any other exception type
            // propagates to the caller.
            return default(T);
        }
        #endregion
        internal class ConsoleEmu
        {
            [UsedImplicitly]
            public void Log(params object[] logLines)
            {
                foreach (var line in logLines)
                {
                }
            }

            public void Error(string message, string callStack)
            {
                foreach (var line in callStack.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None))
                {
                }
            }
        }
    }
}
