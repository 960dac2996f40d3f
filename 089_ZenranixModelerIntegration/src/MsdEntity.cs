namespace Zenranix.Modeler.Integration {
    using System.Collections.Generic;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.DomainModels;
    using Zenranix.Common;
    using Newtonsoft.Json;

    /// <summary>
    /// The representation of an entity in the metadata file.
    /// </summary>
    [ModelClass("AppServices", "MsdEntity")]
    [JsonObject(MemberSerialization.OptIn)]
    public class MsdEntity : DocumentObject<MsdDomainModel> {
        #region Properties

        /// <summary>
        /// Gets or sets the name of the entity, qualified by its module.
        /// Example: "Module.Entity"
        /// </summary>
        /// <value>
        /// The name of the entity.
        /// </value>
        [ModelProperty("Name")]
        [JsonProperty]
        public string Name {
            get; set;
        }

        /// <summary>
        /// Gets or sets the unique identifier of the entity.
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
        /// Gets or sets the name of the generalizaion.
        /// </summary>
        /// <value>
        /// The name of the generalization.
        /// </value>
        [ModelProperty("GeneralizationName")]
        [JsonProperty]
        public string GeneralizationName {
            get; set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this entity persists the data.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [persists the data]; otherwise, <c>false</c>.
        /// </value>
        [ModelProperty("Persistable")]
        [JsonProperty]
        public bool Persistable {
            get; set;
        }

        /// <summary>
        /// Gets or sets the on-canvas location.
        /// </summary>
        /// <value>
        /// The x value.
        /// </value>
        [ModelProperty("LocationX")]
        [JsonProperty]
        public int LocationX {
            get; set;
        }

        /// <summary>
        /// Gets or sets the on-canvas location.
        /// </summary>
        /// <value>
        /// The y value.
        /// </value>
        [ModelProperty("LocationY")]
        [JsonProperty]
        public int LocationY {
            get; set;
        }

        /// <summary>
        /// Gets or sets the attributes that are linked to this entity.
        /// </summary>
        /// <value>
        /// The attributes.
        /// </value>
        [ModelProperty("Attributes")]
        [JsonProperty]
        public IList<MsdAttribute> Attributes {
            get; set;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Parameterless constructor for the serializer; the attribute list still starts empty
        /// through chaining.
        /// </summary>
        [UsedImplicitlyAttribute]
        public MsdEntity() : this(null) {
        }

        public MsdEntity(MsdDomainModel msdDomainModel) : base(msdDomainModel) {
            Attributes = new List<MsdAttribute>();
        }

        /// <summary>
        /// The name is copied as it stands, but the generalization goes through GetMsdName. An
        /// entity with no generalization gets an empty string, not null.
        /// </summary>
        public MsdEntity(MsdDomainModel msdDomainModel, IEntity entity) : this(msdDomainModel) {
            Name = entity.Name;
            GeneralizationName = entity.HasGeneralization ? EntityUtil.GetMsdName(entity.Generalization) : string.Empty;
            Persistable = entity.Persistable;
            // The Guid is kept as a string, so its format follows Guid.ToString.
            Guid = entity.DataStorageGuid.ToString();
            // The canvas location is copied so the diagram can be laid out the same way again on
            // import.
            LocationX = entity.Location.X;
            LocationY = entity.Location.Y;
        }

        #endregion
    }
}
