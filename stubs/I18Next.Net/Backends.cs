// Stub of I18Next.Net (not served): the source a translator loads the tree of one language and
// namespace from.
using System.Threading.Tasks;
using I18Next.Net.TranslationTrees;

namespace I18Next.Net.Backends
{
    public interface ITranslationBackend
    {
        Task<ITranslationTree> LoadNamespaceAsync(string language, string @namespace);
    }

    public static class BackendUtilities
    {
        /// <summary>
        /// The language part of a language tag: "en-US" gives "en".
        /// </summary>
        public static string GetLanguagePart(string language)
        {
            if (string.IsNullOrEmpty(language))
            {
                return language;
            }
            var index = language.IndexOfAny(new[] { '-', '_' });
            return index < 0 ? language : language.Substring(0, index);
        }
    }
}
