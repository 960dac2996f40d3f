/*
 * Calls a widget script function and remembers its unwrapped result for each widget object, so
 * that repeated calls with the same arguments skip the script. The widget itself is always the
 * first argument, followed by any extra ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Jint.Native;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.JSEngine;
using Zenranix.Modeler.WebUI.JSEngine.Parameters;
using Zenranix.Modeler.WebUI.JSEngine.Values;
using Result = Zenranix.Modeler.Utility.Result;

namespace Zenranix.Modeler.WebUI.JSEngine.Manager.JsFunctionCache
{
    internal class CachedJsFunction<T>
    {
        private readonly Func<IList<JsParameter>, JsValue> targetFunction;
        private readonly Func<JsValue, Result<T>> unwrapJsResult;
        /// <summary>
        /// Entries are keyed by object reference and held weakly, so an entry goes away once its
        /// widget object is collected.
        /// </summary>
        private readonly ConditionalWeakTable<WidgetObject, CacheEntry<T>> cache = new ConditionalWeakTable<WidgetObject, CacheEntry<T>>();

        public CachedJsFunction(Func<IList<JsParameter>, JsValue> targetFunction, Func<JsValue, Result<T>> unwrapJsResult)
        {
            this.targetFunction = targetFunction;
            this.unwrapJsResult = unwrapJsResult;
        }

        public Result<T> GetResult(WidgetObject widgetObject, params JsParameter[] additionalArgs)
        {
            var jsWidget = widgetObject.ToJsParameter();
            var argsList = new List<JsParameter> { jsWidget };
            if (additionalArgs != null)
            {
                argsList.AddRange(additionalArgs);
            }

            // A hit needs equal arguments, compared element by element with each parameter's
            // Equals. This includes the freshly converted widget, so a changed widget makes the
            // script run again.
            if (cache.TryGetValue(widgetObject, out var entry) && entry.ArgsList.SequenceEqual(argsList))
            {
                return entry.Result;
            }
            var result = unwrapJsResult(targetFunction(argsList));
            // GetValue adds an entry only when the key is absent, so the old entry must be removed
            // first.
            cache.Remove(widgetObject); // Always replace the old entry with the new one
            cache.GetValue(widgetObject, key => new CacheEntry<T>
            {
                ArgsList = argsList,
                Result = result.Successful ? result : Result.Failure<T>("") // don't cache error messages
            });
            return result;
        }
    }

    internal class CacheEntry<T>
    {
        public IList<JsParameter> ArgsList { get; set; }
        public Result<T> Result { get; set; }
    }
}
