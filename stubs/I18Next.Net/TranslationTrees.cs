// Stub of I18Next.Net (not served): a tree of translations of one namespace, keyed by dotted path.
using System.Collections.Generic;

namespace I18Next.Net.TranslationTrees
{
    public interface ITranslationTree
    {
        string Namespace { get; }

        string GetValue(string key);
    }

    public class DictionaryTranslationTree : ITranslationTree
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public DictionaryTranslationTree(string @namespace)
        {
            Namespace = @namespace;
        }

        public string Namespace { get; }

        public void AddValue(string key, string value)
        {
            values[key] = value;
        }

        public string GetValue(string key)
        {
            return key != null && values.TryGetValue(key, out var value) ? value : null;
        }
    }
}
