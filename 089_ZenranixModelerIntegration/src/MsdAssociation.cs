namespace Zenranix.Modeler.Integration {
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.DomainModels;
    using Zenranix.Modeler.Utility;
    using Zenranix.Common;
    using Newtonsoft.Json;

    /// <summary>
    /// The representation of an association in the metadata file.
    /// </summary>
    [ModelClass("AppServices", "MsdAssociation")]
    [JsonObject(MemberSerialization.OptIn)]
    public class MsdAssociation : DocumentObject<IDocumentObject> {
        #region Properties

        /// <summary>
        /// Gets or sets the name of the association.
        /// </summary>
        /// <value>
        /// The name of the association.
        /// </value>
        [ModelProperty("Name")]
        [JsonProperty]
        public string Name {
            get; set;
        }

        /// <summary>
        /// Gets or sets the unique identifier of the association.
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
        /// Gets or sets the name of the parent entity (including module name).
        /// </summary>
        /// <value>
        /// The name of the parent entity.
        /// </value>
        [ModelProperty("ParentEntityName")]
        [JsonProperty]
        public string ParentEntityName {
            get; set;
        }

        /// <summary>
        /// Gets or sets the name of the child entity (including module name).
        /// </summary>
        /// <value>
        /// The name of the child entity.
        /// </value>
        [ModelProperty("ChildEntityName")]
        [JsonProperty]
        public string ChildEntityName {
            get; set;
        }

        /// <summary>
        /// Gets or sets the type of the association ("ReferenceSet" or "Reference").
        /// </summary>
        /// <value>
        /// The type of the association.
        /// </value>
        [ModelProperty("AssociationType")]
        [JsonProperty]
        public string AssociationType {
            get; set;
        }

        /// <summary>
        /// Gets or sets the owner of the association ("Default" or "Both").
        /// </summary>
        /// <value>
        /// The owner of the association.
        /// </value>
        [ModelProperty("AssociationOwner")]
        [JsonProperty]
        public string AssociationOwner {
            get; set;
        }

        /// <summary>
        /// Gets or sets the delete behavior (parent).
        /// </summary>
        /// <value>
        /// The delete behavior (parent).
        /// </value>
        [ModelProperty("ParentDeleteBehavior")]
        [JsonProperty]
        public string ParentDeleteBehavior {
            get; set;
        }

        /// <summary>
        /// Gets or sets the delete behavior (child).
        /// </summary>
        /// <value>
        /// The delete behavior (child).
        /// </value>
        [ModelProperty("ChildDeleteBehavior")]
        [JsonProperty]
        public string ChildDeleteBehavior {
            get; set;
        }

        /// <summary>
        /// Gets or sets the kind of the association (Association or CrossAssociation).
        /// </summary>
        /// <value>
        /// The kind of the association.
        /// </value>
        [ModelProperty("AssociationKind")]
        [JsonProperty]
        public string AssociationKind {
            get; set;
        }

        /// <summary>
        /// Gets or sets the location of the parent on the canvas.
        /// </summary>
        /// <value>
        /// The x.
        /// </value>
        [ModelProperty("ParentX")]
        [JsonProperty]
        public int ParentX {
            get; set;
        }

        /// <summary>
        /// Gets or sets the location of the parent on the canvas.
        /// </summary>
        /// <value>
        /// The y.
        /// </value>
        [ModelProperty("ParentY")]
        [JsonProperty]
        public int ParentY {
            get; set;
        }

        /// <summary>
        /// Gets or sets the location of the child on the canvas.
        /// </summary>
        /// <value>
        /// The x.
        /// </value>
        [ModelProperty("ChildX")]
        [JsonProperty]
        public int ChildX {
            get; set;
        }

        /// <summary>
        /// Gets or sets the location of the child on the canvas.
        /// </summary>
        /// <value>
        /// The y.
        /// </value>
        [ModelProperty("ChildY")]
        [JsonProperty]
        public int ChildY {
            get; set;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Parameterless constructor for the serializer; it leaves the container null until the
        /// loader assigns it after reading.
        /// </summary>
        [UsedImplicitly]
        public MsdAssociation() : this(null) {
        }

        /// <summary>
        /// Creates an association with no values set. The canvas coordinates stay at zero until
        /// something assigns them.
        /// </summary>
        public MsdAssociation(IDocumentObject msdDomainModel) : base(msdDomainModel) {
        }

        /// <summary>
        /// Fills every field from a modeler association. Entity names go through
        /// EntityUtil.GetMsdName, so both ends are written module-qualified.
        /// </summary>
        public MsdAssociation(IDocumentObject msdDomainModel, IAssociation association) : this(msdDomainModel) {
            Name = association.Name;
            // The Guid is kept as a string, so its format follows Guid.ToString, which gives
            // lowercase hex with dashes.
            Guid = association.DataStorageGuid.ToString();
            // Owner, type and the delete behaviors are stored as the enum names from ToString, so
            // the reader must parse those names back.
            AssociationOwner = association.Owner.ToString();
            AssociationType = association.Type.ToString();
            ChildEntityName = EntityUtil.GetMsdName(association.ChildEntity);
            ParentEntityName = EntityUtil.GetMsdName(association.Parent);
            ParentDeleteBehavior = association.DeleteBehavior.ParentDeleteBehavior.ToString();
            ChildDeleteBehavior = association.DeleteBehavior.ChildDeleteBehavior.ToString();
            // Canvas positions come only from the concrete Association type. Any other
            // IAssociation keeps all four coordinates at zero.
            var zenranixAssociation = association as Association;
            if (zenranixAssociation != null) {
                AssociationKind = "Association";
                ParentX = zenranixAssociation.ParentConnection.X;
                ParentY = zenranixAssociation.ParentConnection.Y;
                ChildX = zenranixAssociation.ChildConnection.X;
                ChildY = zenranixAssociation.ChildConnection.Y;
            } else if (EntityUtil.IsSystemEntity(association.ChildEntity) || EntityUtil.IsSystemEntity(association.Parent)) {
                AssociationKind = "CrossAssociation";
            } else {
                AssociationKind = "Association";
            }
        }

        #endregion
    }
}
