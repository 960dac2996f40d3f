using System.Collections.Generic;
using System.Linq;

using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Conversions
{
    /// <summary>
    /// Remove duplicate text translations, a condition that can arise in invalid projects (see BUG 198912 partial fix).
    /// </summary>
    public class DeduplicateTextTranslationConversion : OneTimeConversionBase
    {
        /// <summary>
        /// This name is the key the conversion runs under; changing it alters which conversion is
        /// recorded as done.
        /// </summary>
        public override string Name
        {
            get { return "DeduplicateDependentGuidObjectConversion"; }
        }

        public override void Convert(IProject project)
        {
           foreach (var text in project.GetAllStorageObjects<Text>())
           {
                // A new set for each text, so language codes are only compared within one text.
                var seen = new HashSet<string>();
                // Order is kept, so the first translation for each language code stays. For
                // example, codes en, nl, en lose the third one.
                var duplicateTranslations = text.Items.ToList(); // copy list because iterating over the same list we are removing from is not allowed
                foreach (var translation in duplicateTranslations)
                {
                    if (!seen.Add(translation.LanguageCode))
                    {   // 'translation' is not added to 'seen' set
                        // same LanguageCode, but different translation so remove the translation
                        text.UnsafeDeleteTranslation(translation);
                    }
                }
           }
        }
    }
}
