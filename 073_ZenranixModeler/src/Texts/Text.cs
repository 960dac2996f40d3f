/*
 * Models a translatable text as an undo-aware list of translations, each a language code plus a
 * string, owned by this object. Reads resolve a code to its first matching translation. They fall
 * back to the project's default language and then to en_US. Edits through Set, Copy, Move, Swap
 * and Delete all act on that one list. Check flags duplicate language codes, and the
 * empty/non-empty helpers report errors or warnings per project language. CurrentText reaches the
 * project through a project manager resolved lazily from the service locator and shared by all
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using static Zenranix.Modeler.Utility.DIContainer.ServiceLocator;

namespace Zenranix.Modeler.Texts
{
    [ModelClass("Texts", "Text", SdkName = "Texts$Text")]
    [DebuggerDisplay("Text {CurrentText}")]
    public sealed class Text : DocumentObject<IDocumentObject>, ICheckable
    {
        /// <summary>
        /// Created in the single-argument constructor, which every other constructor chains to, so
        /// it exists before any edit. Nothing here stops two translations from sharing a language
        /// code.
        /// </summary>
        private readonly UndoAwareList<Translation> translations;

        /// <summary>
        /// Resolved on first use of CurrentText, then shared by every Text instance.
        /// </summary>
        private static readonly Lazy<IProjectManager> projectManager = new Lazy<IProjectManager>(ObsoleteResolve<IProjectManager>);

        public Text(IDocumentObject container, string languageCode, string caption) : this(container)
        {
            // The starting translation is added inside UndoManager.JustDo. Clear makes sure the
            // new text holds exactly this one translation.
            UndoManager.JustDo(this, () =>
            {
                translations.Clear();
                translations.Add(new Translation(this, languageCode, caption));
            });
        }

        /// <summary>
        /// A read-only view for callers. Mutation goes through the methods below, or through
        /// UnsafeItems from inside the assembly.
        /// </summary>
        public ReadOnlyList<Translation> Items => Zenranix.Modeler.Utility.EnumerableUtil.ReadOnly(translations);

        /// <summary>
        /// The language codes this text has a translation for, in sorted order.
        /// </summary>
        public IEnumerable<string> AllSorted()
        {
            // Codes are sorted ordinally, so "de_DE" comes before "en_US". A duplicated code
            // appears twice, since nothing removes repeats, and ToList returns a snapshot.
            return translations.Select(translation => translation.LanguageCode).OrderBy(code => code, StringComparer.Ordinal).ToList();
        }

        /// <summary>
        /// For each project language this picks the exact-code translation, else the default
        /// language's translation, else the en_US one. Results are keyed by the language actually
        /// used, so fallbacks collapse. Example: languages en_US and nl_NL, default en_US, only an
        /// en_US translation. Both languages map to key en_US, giving a single entry.
        /// </summary>
        public IEnumerable<(Language, Translation)> GetTranslationsToCheck(ILanguageSettings languageSettings)
        {
            // In order to deal with the previous way of storing DefaultLanguage, normalize to current language codes
            var translationToCheckForLanguageCode = new Dictionary<string, (Language, Translation)>();

            foreach (var language in languageSettings.Languages)
            {
                var matchingTranslation = translations.FirstOrDefault(t => t.LanguageCode == language.Code);
                if (matchingTranslation != null)
                {
                    translationToCheckForLanguageCode[language.Code] = ValueTuple.Create(language, matchingTranslation);
                    continue;
                }

                var defaultLanguageCodeTranslation = translations.FirstOrDefault(t => t.LanguageCode == languageSettings.DefaultLanguageCode);
                if (defaultLanguageCodeTranslation != null)
                {
                    // The fallback is filed under the default language, not under the language
                    // being visited, so it is checked once as that language.
                    var keyLanguage = languageSettings.FindLanguageByCode(languageSettings.DefaultLanguageCode);
                    translationToCheckForLanguageCode[keyLanguage.Code] = ValueTuple.Create(keyLanguage, defaultLanguageCodeTranslation);
                    continue;
                }

                // Old default: fall back to a translation stored for en_US
                var enUsTranslation = translations.FirstOrDefault(t => t.LanguageCode == "en_US");
                if (enUsTranslation != null)
                {
                    // en_US may not be one of the project languages, so a Language is built from
                    // the code in that case.
                    var keyLanguage = languageSettings.FindLanguageByCode("en_US") ?? Language.FromCode("en_US");
                    translationToCheckForLanguageCode[keyLanguage.Code] = ValueTuple.Create(keyLanguage, enUsTranslation);
                }
            }

            return translationToCheckForLanguageCode.Values;
        }

        /// <summary>
        /// Exposes the list to model storage as the mergeable "Items" property.
        /// </summary>
        [ModelProperty("Items", RetentionType.Items, SdkName = "translations", Mergeable = true)]
        private IList<Translation> TranslationsStorage => translations;

        /// <summary>
        /// Hands out the mutable list itself, bypassing Add and Set.
        /// </summary>
        internal IList<Translation> UnsafeItems => translations;

        public string CurrentText
        {
            get
            {
                // With no project loaded there is no active language, so the text reads as empty.
                if (projectManager.Value.Project == null)
                {
                    return string.Empty;
                }

                // Passing true means a text missing in the active language shows the default text
                // in angle brackets. For example, a missing nl_NL with default text "Save" reads
                // as "<Save>".
                return GetInternal(projectManager.Value.Project.Settings.LanguageSettings.ActiveLanguage.Apply(l => l.Code, null), true);
            }
            // Unlike the getter, the setter requires a loaded project.
            set => Set(projectManager.Value.Project.Settings.LanguageSettings.ActiveLanguage.Code, value);
        }

        private void Add(string languageCode, string text)
        {
            translations.Add(new Translation(this, languageCode, text));
        }

        /// <summary>
        /// Re-parents the translation to this text before adding it. Language codes are not
        /// checked, so a duplicate code can enter here.
        /// </summary>
        internal void AddTranslation(Translation translation)
        {
            translation.Container = this;
            translations.Add(translation);
        }

        /// <summary>
        /// An existing translation wins even when its text is empty. Otherwise the default
        /// translation is used. Example: no nl_NL entry and a default of "Save" gives
        /// "&lt;Save&gt;" with brackets, or "Save" without. With no default at all the result is ""
        /// and is never bracketed.
        /// </summary>
        internal string GetInternal(string languageCode, bool placeDefaultTextBetweenAngleBrackets)
        {
            var translation = FindTranslation(languageCode);
            if (translation != null) return translation.Text;
            var defaultTranslation = FindDefaultTranslation();
            var defaultText = defaultTranslation == null ? "" : defaultTranslation.Text;
            return placeDefaultTextBetweenAngleBrackets && defaultText != "" ? "<" + defaultText + ">" : defaultText;
        }

        private Translation FindDefaultTranslation()
        {
            // With no project, or no translation for the default language, the en_US translation
            // is tried.
            return GetProject().Apply(p => FindTranslation(p.Settings.LanguageSettings.DefaultLanguageCode)) ?? FindTranslation("en_US");
        }

        public string Get(string languageCode)
        {
            return GetInternal(languageCode, false);
        }

        /// <summary>
        /// Only the first translation with the code is updated. Its Text setter records the change
        /// through UndoManager.PropDo; a missing code is appended as a new translation.
        /// </summary>
        public void Set(string languageCode, string text)
        {
            var translation = FindTranslation(languageCode);
            if (translation == null)
            {
                Add(languageCode, text);
            }
            else
            {
                translation.Text = text;
            }
        }

        /// <summary>
        /// Sets the text for English and for the project's default language; returns this text, so
        /// that calls chain.
        /// </summary>
        public Text SetEnglishAndDefault(string text)
        {
            Set("en_US", text);
            // Requires the container to belong to a project. When the default language is en_US,
            // both calls update the same translation.
            Set(Container.GetProject().Settings.LanguageSettings.DefaultLanguageCode, text);
            return this;
        }

        /// <summary>
        /// Copy runs before Delete, so a missing source also removes the destination. A code moved
        /// onto itself ends up deleted.
        /// </summary>
        public void Move(string srcCode, string dstCode)
        {
            Copy(srcCode, dstCode);
            Delete(srcCode);
        }

        /// <summary>
        /// A missing source deletes the destination, so the destination always mirrors the source
        /// afterwards.
        /// </summary>
        public void Copy(string srcCode, string dstCode)
        {
            var srcTranslation = FindTranslation(srcCode);
            if (srcTranslation == null)
            {
                // Delete dest translation
                Delete(dstCode);
            }
            else
            {
                Set(dstCode, srcTranslation.Text);
            }
        }

        /// <summary>
        /// Goes through a temporary "TEMP" code. Example: en_US="Yes", nl_NL="Ja" becomes
        /// TEMP="Yes", then en_US="Ja", then nl_NL="Yes", and TEMP is removed. If code1 has no
        /// translation, code1 receives code2's text and code2 ends up missing.
        /// </summary>
        public void Swap(string code1, string code2)
        {
            Move(code1, "TEMP");
            Move(code2, code1);
            Move("TEMP", code2);
        }

        /// <summary>
        /// Removes every translation with the code, duplicates included.
        /// </summary>
        public void Delete(string languageCode)
        {
            translations.RemoveAll(t => t.LanguageCode == languageCode);
        }

        internal void UnsafeDeleteTranslation(Translation translation)
        {
            translations.Remove(translation);
        }

        /// <summary>
        /// Keeps, for each language code, the translation FindTranslation returns (the first in list
        /// order) and removes the later ones with the same code.
        /// </summary>
        public void RemoveDuplicateTranslations()
        {
            var seenCodes = new HashSet<string>();
            // HashSet.Add returns false for every repeat of a code. ToList collects those repeats
            // before any removal, so the list is not changed while it is being enumerated.
            // Example: [en_US:A, nl_NL:B, en_US:C] loses C.
            translations.Where(t => !seenCodes.Add(t.LanguageCode)).ToList().ForEach(t => translations.Remove(t));
        }

        public Translation FindTranslation(string languageCode)
        {
            // Returns the first match in list order, so later duplicates stay hidden from every
            // lookup built on this method.
            return translations.FirstOrDefault(t => t.LanguageCode == languageCode);
        }

        public void MakeEqualTo(Text source)
        {
            // New Translation objects are created, owned by this text, so the source's
            // translations are never shared.
            translations.Clear();
            foreach (var translation in source.Items)
            {
                translations.Add(new Translation(this, translation.LanguageCode, translation.Text));
            }
        }

        public bool IsEmpty(string languageCode)
        {
            var translation = FindTranslation(languageCode);
            // A missing translation and an empty one both count as empty.
            return translation == null || string.IsNullOrEmpty(translation.Text);
        }

        public void ErrorIfEmpty(IProblems problems, IDocumentObject obj, string propertyName, string messageFormat, params object[] args)
        {
            // Fixed values are wrapped in delegates, so MessageIf computes the property name and
            // arguments only when it actually reports a problem.
            MessageIf(true, true, problems, obj, () => propertyName, messageFormat, () => args);
        }

        public void ErrorIfEmpty(IProblems problems, IDocumentObject obj, Func<string> getPropertyName, string messageFormat, [CanBeNull] Func<object[]> getArgs = null)
        {
            MessageIf(true, true, problems, obj, getPropertyName, messageFormat, getArgs);
        }

        public void WarningIfEmpty(IProblems problems, IDocumentObject obj, string propertyName, string messageFormat, params object[] args)
        {
            MessageIf(true, false, problems, obj, () => propertyName, messageFormat, () => args);
        }

        public void WarningIfEmpty(IProblems problems, IDocumentObject obj, Func<string> getPropertyName, string messageFormat, [CanBeNull] Func<object[]> getArgs = null)
        {
            MessageIf(true, false, problems, obj, getPropertyName, messageFormat, getArgs);
        }

        public void WarningIfNotEmpty(IProblems problems, IDocumentObject obj, string propertyName, string messageFormat, params object[] args)
        {
            MessageIf(false, false, problems, obj, () => propertyName, messageFormat, () => args);
        }

        /// <summary>
        /// Only the default language and languages with CheckCompleteness are examined. The empty
        /// flag picks the condition to report. A problem becomes an error only when isError is set
        /// and the language is the default; otherwise it is a warning. Example: ErrorIfEmpty with
        /// en_US (default) and a completeness-checked nl_NL both empty gives an error for en_US and
        /// a warning for nl_NL.
        /// </summary>
        private void MessageIf(bool empty, bool isError, IProblems problems, IDocumentObject obj, Func<string> getPropertyName, string messageFormat, Func<object[]> getArgs)
        {
            var project = GetProject();
            foreach (var language in project.Settings.LanguageSettings.Languages)
            {
                var required = language.Code == project.Settings.LanguageSettings.DefaultLanguageCode;
                if (!required && !language.CheckCompleteness)
                {
                    continue;
                }

                var t = FindTranslation(language.Code);
                if (empty ? t == null || t.Text == "" : t != null && t.Text != "")
                {
                    // Without arguments the format string is used as is, so braces in it are never
                    // run through string.Format.
                    var messageArgs = (getArgs != null ? getArgs() : null) ?? new object[0];
                    var message = (messageArgs.Length == 0 ? messageFormat : string.Format(messageFormat, messageArgs)) + ". [" + language.Description + "]";
                    if (isError && required)
                    {
                        problems.AddError(ProblemDescriptions.CE4899__TEXT_ERROR__TEXT(message)).AtProperty(obj, getPropertyName());
                    }
                    else
                    {
                        problems.AddWarning(ProblemDescriptions.CW0263__TEXT_WARNING__TEXT(message)).AtProperty(obj, getPropertyName());
                    }
                }
            }
        }

        public bool IsEqualTo(Text other)
        {
            // A null other is never equal. Translations are compared by language code and text
            // through Translation.StructuralEquality.
            return other != null && Zenranix.Modeler.Utility.EnumerableUtil.AreEquivalent(translations, other.translations, Translation.StructuralEquality);
        }

        public void Check(IProblems problems)
        {
            var duplicates = translations.Duplicates(t => t.LanguageCode).ToList();
            if (duplicates.Any())
            {
                // All duplicates go into one error for the whole text, joined with commas, rather
                // than one error per code.
                problems.AddError(ProblemDescriptions.CE3945__ELEMENT_HAS_DUPLICATE_TRANSLATIONS(string.Join(", ", duplicates))).At(this);
            }
        }

        public Text(IDocumentObject container) : base(container)
        {
            translations = new UndoAwareList<Translation>(this);
        }

        public override string GetHelpPageName()
        {
            // Shares its help page with Translation.
            return "translatable-texts";
        }
    }
}
