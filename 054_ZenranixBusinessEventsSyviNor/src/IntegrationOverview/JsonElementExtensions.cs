/*
 * Null-returning helpers for reading System.Text.Json elements. They turn missing keys, undefined
 * elements and wrong value kinds into null or default instead of exceptions.
 */
using System.Text.Json;

namespace Zenranix.BusinessEvents.SyviNor.IntegrationOverview
{
    public static class JsonElementExtensions
    {
        public static JsonElement? GetOrNull(
            this IDictionary<string, JsonElement> @this,
            string propertyName)
        {
            // A missing key gives default(JsonElement), whose ValueKind is Undefined, and that
            // becomes null.
            var element = @this.GetOrDefault(propertyName);
            return element.ValueKind == JsonValueKind.Undefined
                ? null
                : element;
        }

        public static TValue GetOrDefault<TKey, TValue>(
            this IDictionary<TKey, TValue> dictionary,
            TKey key)
        {
            // A null key skips the lookup and returns default.
            if (key != null && dictionary.TryGetValue(key, out var value))
            {
                return value;
            }

            return default;
        }

        public static JsonElement? GetPropertyOrDefault(this JsonElement @this, string propertyName)
            => @this.WithDefault(v => v.TryGetProperty(propertyName, out var property)
                ? property
                : default(JsonElement?));

        public static string GetStringOrDefault(this JsonElement @this)
            => @this.WithDefault(v => v.GetString());

        /// <summary>
        /// An empty string becomes null, just like a missing one.
        /// </summary>
        public static string GetNonEmptyStringOrDefault(this JsonElement @this)
            => @this.WithDefault(v => v.GetString().DefaultIfEmpty());

        public static JsonElement.ArrayEnumerator? EnumerateArrayOrDefault(
            this JsonElement @this)
            => @this.WithDefault(v => v.EnumerateArray());

        public static string DefaultIfEmpty(this string str, string defaultValue = null)
            => string.IsNullOrEmpty(str) ? defaultValue : str;

        // Utility methods
        private static T WithDefault<T>(this JsonElement @this, Func<JsonElement, T> action)
        {
            // JsonElement accessors throw InvalidOperationException when the value kind does not
            // fit. For example, GetString on a number yields null here instead of throwing.
            try
            {
                return action(@this);
            }
            catch (InvalidOperationException)
            {
                return default;
            }
        }
    }

}
