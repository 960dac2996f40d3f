/*
 * One language's string inside a Text. The language code is set at construction and has only a
 * private setter. The string lives in undo-aware storage. The public Text setter records changes
 * through UndoManager.PropDo under the name "text", while the private TextStorage property is what
 * the model stores. Also supplies type, instance and detailed descriptions, and a comparer on code
 * plus text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Zenranix.Common;
using Zenranix.Modeler.Common;

using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Common.Util;

namespace Zenranix.Modeler.Texts
{
    [ModelClass("Texts", "Translation", SdkName = "Texts$Translation")]
    [DebuggerDisplay("Translation {LanguageCode}={Text}")]
    public sealed class Translation : DocumentObject<Text>, IDescribable
    {
        /// <summary>
        /// The values the private constructor gives a new translation.
        /// </summary>
        public const string DEFAULT_LANGUAGE_CODE = "";
        public const string DEFAULT_TEXT = "";

        private string languageCode;

        private readonly UndoAware<string> _text;

        [NoTextSearch]
        [ModelProperty("LanguageCode", RetentionType.Attribute, SdkName = "languageCode")]
        public string LanguageCode
        {
            get => languageCode;
            private set => languageCode = value;
        }
        
        public string Text
        {
            get => TextStorage;
            // Writes pass through UndoManager.PropDo; reads go straight to storage.
            set => UndoManager.PropDo(this, "text", () => { TextStorage = value; });
        }

        /// <summary>
        /// Each access returns a new comparer instance.
        /// </summary>
        public static IEqualityComparer<Translation> StructuralEquality => new EqualityComparer();

        LocalizableString IDescribable.GetCustomDescription(DescriptionType descriptionType)
        {
            switch (descriptionType)
            {
                case DescriptionType.Type:
                    return LocalizableDescription.Type(GetType());
                case DescriptionType.Instance:
                    return Localizations.NotI18n(Settings.Language.FromCode(LanguageCode).Description);
                case DescriptionType.Detailed:
                    // Example shape: the type description, then the text cut to 25 characters by
                    // TruncateWithEllipsis in quotes, then the language description in brackets.
                    return LocalizableDescription.Type(GetType()).Concat($" \"{StringUtil.TruncateWithEllipsis(Text, 25)}\" [{Settings.Language.FromCode(LanguageCode).Description}]");
                default:
                    throw new ArgumentOutOfRangeException(nameof(descriptionType), descriptionType, null);
            }
        }

        public Translation(Text container, string languageCode, string text) : base(container)
        {
            this.languageCode = languageCode;
            this._text = new UndoAware<string>(this, text);
        }

        [UsedImplicitly]
        private Translation(Text container) : this(container, DEFAULT_LANGUAGE_CODE, DEFAULT_TEXT)
        {
        }
        
        [ModelProperty("Text", RetentionType.Attribute, SdkName = "text")]
        private string TextStorage
        {
            get => _text.Value;
            set => _text.Value = value;
        }

        public override string GetHelpPageName()
        {
            return "translatable-texts";
        }

        private sealed class EqualityComparer : System.Collections.Generic.EqualityComparer<Translation>
        {
            public override bool Equals(Translation translation1, Translation translation2)
            {
                if (translation1 == null) return translation2 == null;
                if (translation2 == null) return false;

                // Equal when both code and text match. The owning Text is not compared.
                return translation1.languageCode == translation2.languageCode && translation1.TextStorage == translation2.TextStorage;
            }

            public override int GetHashCode(Translation translation)
            {
                // Multiplication binds tighter than XOR, so this is (codeHash * 397) ^ textHash.
                return translation == null ? 0 : translation.languageCode.GetHashCode() * 397 ^ translation.TextStorage.GetHashCode();
            }
        }
    }
}
