// Stub of I18Next.Net (not served): translation options and the translator interface.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace I18Next.Net
{
    public class TranslationOptions
    {
        public string[] FallbackLanguages { get; set; } = new string[0];

        public string DefaultNamespace { get; set; } = "translation";
    }

    public interface ITranslator
    {
        /// <summary>
        /// The translation of key ("key" or "namespace:key") in language, else in the fallback
        /// languages; the key itself when none has it.
        /// </summary>
        Task<string> TranslateAsync(string language, string key, IDictionary<string, object> args, TranslationOptions options);
    }
}
