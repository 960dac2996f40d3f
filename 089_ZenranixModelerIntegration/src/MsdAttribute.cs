namespace Zenranix.Modeler.Integration {
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.DomainModels;
    using Zenranix.Modeler.Utility;
    using Zenranix.Common;
    using Newtonsoft.Json;

    /// <summary>
    /// The representation of a Zenranix Attribute in the metadata file.
    /// </summary>
    [ModelClass("AppServices", "MsdAttribute")]
    [JsonObject(MemberSerialization.OptIn)]
    public class MsdAttribute : DocumentObject<IDocumentObject> {
        #region Properties

        /// <summary>
        /// Gets or sets the name of the attribute.
        /// </summary>
        /// <value>
        /// The name of the attribute.
        /// </value>
        [ModelProperty("Name")]
        [JsonProperty]
        public string Name {
            get; set;
        }

        /// <summary>
        /// Gets or sets the unique identifier of the attribute.
        /// </summary>
        /// <value>
        /// The unique identifier.
        /// </value>
        [ModelProperty("Guid")]
        [JsonProperty]
        public string Guid {
            get; set;
        }

        /// <summary>
        /// Gets or sets the type of the attribute.
        /// </summary>
        /// <value>
        /// The type of the attribute.
        /// </value>
        [ModelProperty("AttributeType")]
        [JsonProperty]
        public string AttributeType {
            get; set;
        }

        /// <summary>
        /// Gets or sets the name of the enumeration, if the attribute is an enumeration.
        /// </summary>
        /// <value>
        /// The name of the enumeration.
        /// </value>
        [ModelProperty("EnumerationName")]
        [JsonProperty]
        public string EnumerationName { get; set; }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        /// <value>
        /// The default value.
        /// </value>
        [ModelProperty("DefaultValue")]
        [JsonProperty]
        public string DefaultValue {
            get; set;
        }

        /// <summary>
        /// Gets or sets the length, if the type is a string. Zero is unlimited.
        /// </summary>
        /// <value>
        /// The length if the type is a string.
        /// </value>
        [ModelProperty("Length")]
        [JsonProperty]
        public int Length {
            get; set;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Parameterless constructor for the serializer; the loader sets the container afterwards.
        /// </summary>
        [UsedImplicitlyAttribute]
        public MsdAttribute() : this(null) {
        }

        public MsdAttribute(IDocumentObject msdEntity) : base(msdEntity) {
        }

        /// <summary>
        /// Copies an attribute into its file form. The type name, enumeration name and length come
        /// from AttrUtil, so their text follows its rules, and a length of zero means unlimited.
        /// </summary>
        public MsdAttribute(IDocumentObject msdEntity, IAttr attribute) : this(msdEntity) {
            Name = attribute.Name;
            Guid = attribute.DataStorageGuid.ToString();
            AttributeType = AttrUtil.GetTypeAsString(attribute);
            EnumerationName = AttrUtil.GetEnumerationName(attribute);
            // The default value is stored as a string whatever the attribute type, so the reader
            // has to convert it back.
            DefaultValue = attribute.GetDefaultValue();
            Length = AttrUtil.GetLength(attribute);
        }

        #endregion
    }
}
