using Zenranix.Common;

namespace Zenranix.Modeler.Integration {
    using System.Collections.Generic;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Storage;
    using Newtonsoft.Json;

    /// <summary>
    /// The representation of the domain model in the metadata file.
    /// </summary>
    [ModelClass("AppServices", "MsdDomainModel")]
    [JsonObject(MemberSerialization.OptIn)]
    public class MsdDomainModel : DocumentObject<Msd> {
        #region Properties

        /// <summary>
        /// Gets or sets the list of entities.
        /// </summary>
        /// <value>
        /// The list of entities.
        /// </value>
        [ModelProperty("Entities")]
        [JsonProperty]
        public IList<MsdEntity> Entities {
            get; set;
        }

        /// <summary>
        /// Gets or sets the associations.
        /// </summary>
        /// <value>
        /// The associations.
        /// </value>
        [ModelProperty("Associations")]
        [JsonProperty]
        public IList<MsdAssociation> Associations {
            get; set;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Parameterless constructor for the serializer. Both lists still start empty, because it
        /// chains to the constructor below.
        /// </summary>
        [UsedImplicitlyAttribute]
        public MsdDomainModel() : this(null) {
        }

        /// <summary>
        /// The lists start empty rather than null, so callers can add entities and associations
        /// right away.
        /// </summary>
        public MsdDomainModel(Msd msd) : base(msd) {
            Entities = new List<MsdEntity>();
            Associations = new List<MsdAssociation>();
        }

        #endregion
    }
}
