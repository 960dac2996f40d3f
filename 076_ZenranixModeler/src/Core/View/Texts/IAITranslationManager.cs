/*
 * Asynchronously translates a set of translations from a source language code to a destination
 * language code, and wraps the outcome in a Result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenranix.Modeler.ProServiceConnector.Translator;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Texts
{
    public interface IAITranslationManager
    {
        Task<Result<IEnumerable<Translation>>> GetAITranslationsAsync(string sourceCode, string destinationCode, IEnumerable<Translation> translations);
    }
}
