/*
 * Extension that adds a value to a field map only when its text is non-empty.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Analytics.Extensions
{
    public static class EventFieldMapExtensions
    {
        public static void AddIfNotEmpty(this IDictionary<string, string> map, string key, object value)
        {
            if (value == null)
            {
                return;
            }

            // Null values and whitespace-only text are skipped; map.Add still throws if the key
            // already exists.
            var textValue = value.ToString();
            if (string.IsNullOrWhiteSpace(textValue))
            {
                return;
            }

            map.Add(key, textValue);
        }
    }
}
