/*
 * Holds one language code and text pair that belongs to a widget value type. IsEqualTo compares
 * both strings, and TranslationComparer uses it, hashing on the language code.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.ModelSDK.CustomWidgets;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types
{
    [ModelClass("CustomWidgets", "WidgetTranslation", SdkName = "CustomWidgets$WidgetTranslation")]
    public sealed class WidgetTranslation : DocumentObject<WidgetValueType>, IWidgetTranslation
    {
        public const string DEFAULT_LANGUAGE_CODE = "";
        public const string DEFAULT_TEXT = "";

        private string languageCode;

        private string text;

        /// <summary>
        /// Both strings are compared with ordinal, case-sensitive ==, so "en" and "EN" are
        /// different codes. The container is ignored, and the argument must not be null.
        /// </summary>
        internal bool IsEqualTo(WidgetTranslation that)
        {
            return LanguageCode == that.LanguageCode && Text == that.Text;
        }

        /// <summary>
        /// Returns the base container typed as IWidgetValueType for the SDK.
        /// </summary>
        IWidgetValueType ModelSDK.Structures.IElement<IWidgetValueType>.Container
        {
            get
            {
                return this.Container;
            }
        }

        public WidgetTranslation(WidgetValueType container, string languageCode, string text) : base(container)
        {
            this.languageCode = languageCode;
            this.text = text;
        }
        
        /// <summary>
        /// No code here calls it. Both strings start empty.
        /// </summary>
        [UsedImplicitly]
        private WidgetTranslation(WidgetValueType container) : this(container, DEFAULT_LANGUAGE_CODE, DEFAULT_TEXT)
        {
        }

        [ModelProperty("LanguageCode", SdkName = "languageCode")]
        public string LanguageCode
        {
            get { return languageCode; }
            set { languageCode = value; }
        }

        [ModelProperty("Text", SdkName = "text")]
        public string Text
        {
            get { return text; }
            set { text = value; }
        }
    }
}
