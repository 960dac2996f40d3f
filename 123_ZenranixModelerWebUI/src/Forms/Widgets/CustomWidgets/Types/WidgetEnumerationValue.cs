/*
 * Holds one key and caption pair of an enumeration that belongs to a widget value type. IsEqualTo
 * compares both strings, and EnumerationValueComparer uses it for value comparison.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.ModelSDK.CustomWidgets;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types
{
    [ModelClass("CustomWidgets", "WidgetEnumerationValue", SdkName = "CustomWidgets$WidgetEnumerationValue")]
    public sealed class WidgetEnumerationValue : DocumentObject<WidgetValueType>, IWidgetEnumerationValue
    {
        public const string DEFAULT_KEY = "";
        public const string DEFAULT_CAPTION = "";

        private string key;

        private string caption;

        /// <summary>
        /// Compares Key and Caption with string ==, so the check is ordinal and case-sensitive and
        /// the container plays no part. The argument must not be null.
        /// </summary>
        internal bool IsEqualTo(WidgetEnumerationValue that)
        {
            return Key == that.Key && Caption == that.Caption;
        }

        public WidgetEnumerationValue(WidgetValueType container, string key, string caption) : base(container)
        {
            this.key = key;
            this.caption = caption;
        }

        [UsedImplicitly]
        private WidgetEnumerationValue(WidgetValueType container) : this(container, DEFAULT_KEY, DEFAULT_CAPTION)
        {
        }
        
        /// <summary>
        /// The model property is named "_Key", while its SDK name is "key".
        /// </summary>
        [ModelProperty("_Key", SdkName = "key")]
        public string Key
        {
            get { return this.key; }
            set { this.key = value; }
        }

        [ModelProperty("Caption", SdkName = "caption")]
        public string Caption
        {
            get { return this.caption; }
            set { this.caption = value; }
        }
    }
}
