using Zenranix.Common;

namespace Zenranix.Modeler.Integration {
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Texts;
    using Newtonsoft.Json;

    /// <summary>
    /// The representation of an translation in the metadata file.
    /// </summary>
    [ModelClass("AppServices", "MsdText")]
    [JsonObject(MemberSerialization.OptIn)]
    public class MsdText : DocumentObject<MsdEnumerationValue> {
        #region Properties

        /// <summary>
        /// Gets or sets the language code.
        /// </summary>
        /// <value>
        /// The language identifier.
        /// </value>
        [ModelProperty("LanguageCode")]
        [JsonProperty]
        public string LanguageCode {
            get; set;
        }

        /// <summary>
        /// Gets or sets the caption, the actual translation.
        /// </summary>
        /// <value>
        /// The caption.
        /// </value>
        [ModelProperty("Caption")]
        [JsonProperty]
        public string Caption {
            get; set;
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Parameterless constructor for the serializer; the loader sets the container afterwards.
        /// </summary>
        [UsedImplicitlyAttribute]
        public MsdText() : this(null) {
        }

        [UsedImplicitlyAttribute]
        public MsdText(MsdEnumerationValue msdEnumerationValue) : base(msdEnumerationValue) { }
        /// <summary>
        /// One translation of an enumeration value: the language code together with its text.
        /// </summary>
        public MsdText(MsdEnumerationValue msdEnumerationValue, Translation translation) : this(msdEnumerationValue) {
            LanguageCode = translation.LanguageCode;
            Caption = translation.Text;
        }
        #endregion
    }
}
