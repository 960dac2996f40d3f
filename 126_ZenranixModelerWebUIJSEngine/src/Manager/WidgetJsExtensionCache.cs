using System;
using System.Collections;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;

namespace Zenranix.Modeler.WebUI.JSEngine.Manager
{
    /// <summary>
    /// The last result of one widget script function per widget, kept with the JS value it was
    /// computed from: the script runs again only when the widget's value differs from that one
    /// (compared by content, so a freshly built but equal value is a hit).
    /// </summary>
    internal class WidgetJsExtensionCache
    {
        private readonly Dictionary<CustomWidget, (IDictionary<string, object> Value, object Result)> entries = new Dictionary<CustomWidget, (IDictionary<string, object> Value, object Result)>();

        public Result<T> GetOrSet<T>(CustomWidget widget, IDictionary<string, object> value, Func<Result<T>> compute)
        {
            if (entries.TryGetValue(widget, out var entry) && entry.Result is Result<T> cached && ValuesEqual(entry.Value, value))
            {
                return cached;
            }

            var result = compute();
            entries[widget] = (value, result);
            return result;
        }

        public void Clear() => entries.Clear();

        /// <summary>
        /// Dictionaries by their keys and values, lists element by element, anything else by
        /// Equals (anonymous objects compare their properties).
        /// </summary>
        private static bool ValuesEqual(object a, object b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (a == null || b == null)
            {
                return false;
            }
            if (a is IDictionary<string, object> dictionaryA && b is IDictionary<string, object> dictionaryB)
            {
                if (dictionaryA.Count != dictionaryB.Count)
                {
                    return false;
                }
                foreach (var pair in dictionaryA)
                {
                    if (!dictionaryB.TryGetValue(pair.Key, out var other) || !ValuesEqual(pair.Value, other))
                    {
                        return false;
                    }
                }
                return true;
            }
            if (a is IList listA && b is IList listB)
            {
                if (listA.Count != listB.Count)
                {
                    return false;
                }
                for (var index = 0; index < listA.Count; index++)
                {
                    if (!ValuesEqual(listA[index], listB[index]))
                    {
                        return false;
                    }
                }
                return true;
            }
            return a.Equals(b);
        }
    }
}
