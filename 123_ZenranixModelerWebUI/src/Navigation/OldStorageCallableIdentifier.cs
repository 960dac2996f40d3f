using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Navigation
{
    /// <summary>
    /// Holds either a page or a microflow identifier in one field; the two stored properties below
    /// are typed views of that field.
    /// </summary>
    [ModelClass("Common", "StorageCallableIdentifier")]
    public class OldStorageCallableIdentifier : StorageObject
    {
        private Identifier id;

        public OldStorageCallableIdentifier(Identifier id)
        {
            this.id = id;
        }

        /// <summary>
        /// When the storage unit is ReferenceableUnit=false (primitive), the diff mechanism will try to use a constructor with one argument which is an instance of IDocumentObject and will fill this argument with the object being diffed.
        /// See IDiffItem.SetsUnderlyingObjectProperty.
        /// For primitives, this constructor can be used, but would better not throw any exceptions, and act as if no actual new instance is set in the StoragePosition.
        /// </summary>
        /// <param name="container">
        /// It does not matter what is set on argument "container" by the diffing mechanism, this constructor is only used for diffing and will not create an actual new instance afterwards.
        /// Please not use container in any way.
        /// </param>
        [UsedImplicitly]
        protected OldStorageCallableIdentifier(IDocumentObject container)
            : this((Identifier)null)
        {
        }

        public Identifier Id
        {
            get { return id; }
        }

        #region Form v1 properties

        /// <summary>
        /// Reads null unless id is a PageIdentifier. A null write is ignored, so an empty HomeForm
        /// cannot wipe a microflow id set through HomeMicroflow, whichever is written first.
        /// </summary>
        [ModelProperty("HomeForm", RetentionType.Form)]
        protected PageIdentifier DbHomePageId
        {
            get { return id as PageIdentifier; }
            set
            {
                if (value != null)
                    id = value;
            }
        }

        /// <summary>
        /// Same rule as DbHomePageId: null writes are ignored and a non-null write replaces
        /// whatever id was held, page or microflow.
        /// </summary>
        [ModelProperty("HomeMicroflow", RetentionType.Form)]
        protected MicroflowIdentifier DbHomeMicroflowId
        {
            get { return id as MicroflowIdentifier; }
            set
            {
                if (value != null)
                    id = value;
            }
        }

        #endregion
    }
}
