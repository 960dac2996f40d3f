// Stub of I18Next.Net (not served): looks a key up in the trees its backend loads (language, then
// its language part, then the fallback languages) and replaces {{name}} with the argument of that
// name.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using I18Next.Net.Backends;
using I18Next.Net.TranslationTrees;

namespace I18Next.Net.Plugins
{
    public class DefaultTranslator : ITranslator
    {
        private static readonly Regex Placeholder = new Regex(@"\{\{\s*([^{}\s,]+)\s*(?:,[^{}]*)?\}\}");

        private readonly ITranslationBackend backend;
        private readonly ConcurrentDictionary<string, Task<ITranslationTree>> trees = new ConcurrentDictionary<string, Task<ITranslationTree>>();

        public DefaultTranslator(ITranslationBackend backend)
        {
            this.backend = backend;
        }

        public async Task<string> TranslateAsync(string language, string key, IDictionary<string, object> args, TranslationOptions options)
        {
            if (string.IsNullOrEmpty(key))
            {
                return key;
            }
            options ??= new TranslationOptions();
            var @namespace = options.DefaultNamespace;
            // A count argument selects no plural key here; only the plain key is looked up.
            // I18Next.Net's translator resolves plural forms from that argument.
            var lookupKey = key;
            var separator = key.IndexOf(':');
            if (separator > 0)
            {
                @namespace = key.Substring(0, separator);
                lookupKey = key.Substring(separator + 1);
            }

            foreach (var candidate in Languages(language, options))
            {
                var tree = await trees.GetOrAdd(candidate + "|" + @namespace, _ => backend.LoadNamespaceAsync(candidate, @namespace)).ConfigureAwait(false);
                var value = tree?.GetValue(lookupKey);
                if (value != null)
                {
                    return Interpolate(value, args);
                }
            }
            return key;
        }

        private static IEnumerable<string> Languages(string language, TranslationOptions options)
        {
            var seen = new HashSet<string>();
            if (!string.IsNullOrEmpty(language))
            {
                if (seen.Add(language)) yield return language;
                var part = BackendUtilities.GetLanguagePart(language);
                if (seen.Add(part)) yield return part;
            }
            foreach (var fallback in options.FallbackLanguages ?? new string[0])
            {
                if (!string.IsNullOrEmpty(fallback) && seen.Add(fallback)) yield return fallback;
            }
        }

        private static string Interpolate(string value, IDictionary<string, object> args)
        {
            if (args == null || args.Count == 0)
            {
                return value;
            }
            return Placeholder.Replace(value, match =>
                args.TryGetValue(match.Groups[1].Value, out var argument) ? argument?.ToString() ?? string.Empty : match.Value);
        }
    }
}
