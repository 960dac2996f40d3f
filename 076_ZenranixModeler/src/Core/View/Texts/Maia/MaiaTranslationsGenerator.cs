/*
 * Produces AI translations for a list of id and text pairs between two language codes and returns
 * a map from each id to its translation. The input becomes Translation objects keyed by id that
 * hold the original text. These are sent to the translation manager while a progress message is
 * shown, and each returned translation replaces the entry with the same object id. Ids the service
 * does not return keep their source text.
 */
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.ProServiceConnector.Translator;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Core.View.Texts.Maia
{

    [Service]
    class MaiaTranslationsGenerator : IMaiaTranslationsGenerator
    {
        public static LocalizableString SUCCESS_MESSAGE = "Generated Translations completed successfully.";
        private IAITranslationManager aiTranslationManager;

        public MaiaTranslationsGenerator(IAITranslationManager aiTranslationManager)
        {
            this.aiTranslationManager = aiTranslationManager;
        }

        public Result<Dictionary<string, Translation>> Generate(string destinationLanguageCode, string sourceLanguageCode, IList<(string Id, string Text)> textsToTranslate)
        {

            // Equal codes fail here, before any request is sent.
            if (destinationLanguageCode == sourceLanguageCode)
            {
                return Result.Failure<Dictionary<string, Translation>>("Translations are not supported when the source language is the same as the destination language.");
            }

            // ToDictionary throws on a repeated id, so every id in the input must be unique.
            Dictionary<string, Translation> mapIdsToTranslation = textsToTranslate.ToDictionary(t => t.Id, t => new Translation { ObjectId = t.Id, Text = t.Text });

            // .Result makes this call wait synchronously until the asynchronous request finishes.
            Result<IEnumerable<Translation>> result = ProgressUtil.Do("Your app is being translated...", () =>
                aiTranslationManager.GetAITranslationsAsync(sourceLanguageCode, destinationLanguageCode, mapIdsToTranslation.Select(translation => translation.Value)).Result);

            if (result.Failed)
            {
                return result.Exception != null
                    ? Result.Failure<Dictionary<string, Translation>>(result.ErrorMessage, result.Exception)
                    : Result.Failure<Dictionary<string, Translation>>(result.ErrorMessage);
            }

            foreach (Translation translation in result.Value)
            {
                // Assigning through the indexer adds a new entry if a returned id was not in the
                // input.
                mapIdsToTranslation[translation.ObjectId] = translation;
            }

            return mapIdsToTranslation;
        }
    }
}
