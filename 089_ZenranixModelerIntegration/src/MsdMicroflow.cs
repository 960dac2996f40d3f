using Zenranix.Common;

namespace Zenranix.Modeler.Integration {
    using System.Collections.Generic;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Storage;
    using Newtonsoft.Json;

    /// <summary>
    /// The representation of a microflow (or one of its parameters) in the metadata file.
    /// </summary>
    [ModelClass("AppServices", "MsdMicroflow")]
    [JsonObject(MemberSerialization.OptIn)]
    public class MsdMicroflow : DocumentObject<MsdMetadata> {
        #region Properties

        /// <summary>
        /// Gets or sets the name of the microflow
        /// </summary>
        /// <value>
        /// The name of the microflow.
        /// </value>
        [ModelProperty("Name")]
        [JsonProperty]
        public string Name {
            get; set;
        }

        /// <summary>
        /// Gets or sets the documentation.
        /// </summary>
        /// <value>
        /// The documentation.
        /// </value>
        [ModelProperty("Documentation")]
        [JsonProperty]
        public string Documentation {
            get; set;
        }

        /// <summary>
        /// Gets or sets the Base64 image encoding for the icon.
        /// </summary>
        /// <value>
        /// The Base64 image encoding for the icon
        /// </value>
        [ModelProperty("ImageBase64")]
        [JsonProperty]
        public string ImageBase64 {
            get; set;
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [ModelProperty("Description")]
        [JsonProperty]
        public string Description {
            get; set;
        }

        /// <summary>
        /// Gets or sets the parameters.
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        [ModelProperty("Parameters")]
        [JsonProperty]
        public IList<MsdMicroflowParameter> Parameters {
            get; set;
        }

        /// <summary>
        /// Gets or sets the return type of the microflow.
        /// </summary>
        /// <value>
        /// The type of the return.
        /// </value>
        [ModelProperty("ReturnType")]
        [JsonProperty]
        public string ReturnType {
            get; set;
        }

        /// <summary>
        /// Gets or sets the return type specification.
        /// </summary>
        /// <value>
        /// The return type specification.
        /// </value>
        [ModelProperty("ReturnTypeSpecification")]
        [JsonProperty]
        public string ReturnTypeSpecification {
            // In format version 3 files, "FileDocument" and "Image" here are rewritten to their
            // "System." names when loaded.
            get; set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the object returned by the microflow can be empty.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [return type can be empty]; otherwise, <c>false</c>.
        /// </value>
        [ModelProperty("ReturnTypeCanBeEmpty")]
        [JsonProperty]
        public bool ReturnTypeCanBeEmpty {
            get; set;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Parameterless constructor for the serializer; the parameter list still starts empty
        /// through chaining.
        /// </summary>
        [UsedImplicitlyAttribute]
        public MsdMicroflow() : this(null) {
        }

        /// <summary>
        /// Parameters starts as an empty list, not null. The loader's conversion step loops over it
        /// without a null check.
        /// </summary>
        public MsdMicroflow(MsdMetadata msdMetadata) : base(msdMetadata) {
            Parameters = new List<MsdMicroflowParameter>();
        }
        #endregion
    }

    /// <summary>
    /// The representation of a microflow parameter in the metadata file.
    /// </summary>
    [ModelClass("AppServices", "MsdMicroflowParameter")]
    [JsonObject(MemberSerialization.OptIn)]
    public class MsdMicroflowParameter : DocumentObject<IDocumentObject> {
        #region Properties

        /// <summary>
        /// Gets or sets the name of the parameter.
        /// </summary>
        /// <value>
        /// The name of the parameter.
        /// </value>
        [ModelProperty("Name")]
        [JsonProperty]
        public string Name {
            get; set;
        }

        /// <summary>
        /// Gets or sets the type of the parameter (any of the primitives, Enumeration or Entity).
        /// </summary>
        /// <value>
        /// The type of the parameter.
        /// </value>
        [ModelProperty("Type")]
        [JsonProperty]
        public string Type {
            get; set;
        }

        /// <summary>
        /// Gets or sets the type specification. Will be empty for primitives, will be the enumerationtype or the entity name otherwise.
        /// </summary>
        /// <value>
        /// The type specification.
        /// </value>
        [ModelProperty("TypeSpecification")]
        [JsonProperty]
        public string TypeSpecification {
            get; set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the value can span zero instances of the entity, or -1 instead of false or null instead of "".
        /// </summary>
        /// <value>
        ///   <c>true</c> if [can be empty]; otherwise, <c>false</c>.
        /// </value>
        [ModelProperty("CanBeEmpty")]
        [JsonProperty]
        public bool CanBeEmpty {
            get; set;
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Parameterless constructor for the serializer; TypeSpecification still starts as an empty
        /// string through chaining.
        /// </summary>
        [UsedImplicitlyAttribute]
        public MsdMicroflowParameter() : this(null) {
        }

        /// <summary>
        /// TypeSpecification defaults to an empty string, which is how primitive parameters are
        /// written. Non-primitive types set it to the enumeration or entity name.
        /// </summary>
        public MsdMicroflowParameter(IDocumentObject msdMicroflow) : base(msdMicroflow) {
            TypeSpecification = string.Empty;
        }
        #endregion
    }
}
