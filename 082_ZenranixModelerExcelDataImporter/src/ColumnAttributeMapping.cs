/*
 * Links one column, chosen by a Reference, to a domain attribute. The reference starts as an
 * IndexReference owned by this mapping, and the attribute starts unset. Its container is any
 * IDocumentObject, so both CSV and Excel sheets can own it, and CollectUsages reports the
 * attribute link.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ExcelDataImporter.Model
{
    [ModelClass("ExcelDataImporter", "ColumnAttributeMapping", SdkName = "ExcelDataImporter$ColumnAttributeMapping")]
    public sealed class ColumnAttributeMapping : DocumentObject<IDocumentObject>, IHasUsages
    {
        private readonly UndoAware<Reference> _reference;
        private readonly UndoAware<AttributeIdentifier> _attributeId;

        public ColumnAttributeMapping(IDocumentObject container)
            : base(container)
        {
            _reference = new UndoAware<Reference>(this, new IndexReference(this));
            // Starts null. The setter refuses null, so once an attribute is set it can't be
            // cleared through this class.
            this._attributeId = new UndoAware<AttributeIdentifier>(this, null);
        }
        
        [ModelProperty("Reference", RetentionType.Internal, SdkName = "reference")]
        public Reference Reference
        {
            get { return this._reference.Value;
            }
            set
            {
                if (value == null) throw new System.ArgumentNullException("value");
                this._reference.Value = value;
                // The new reference is stored first and then told that this mapping is its
                // container.
                value.Container = this;
            }
        }
        
        [ModelProperty("Attribute", RetentionType.Internal, SdkName = "attribute")]
        public AttributeIdentifier AttributeId
        {
            get { return this._attributeId.Value; }
            set
            {
                if (value == null) throw new System.ArgumentNullException("value");
                this._attributeId.Value = value;
            }
        }
        public void CollectUsages(AddUsageCallback addUsage)
        {
            // Passes AttributeId as it is, which stays null until an attribute has been set.
            addUsage.Invoke(this, this.AttributeId, "Attribute");
        }
    }
}
