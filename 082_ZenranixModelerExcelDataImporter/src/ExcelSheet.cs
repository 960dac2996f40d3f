/*
 * Models one worksheet of an Excel template as a mapping source. Besides the entity link, column
 * mappings and root element that the CSV sheet also has, it keeps a Reference of its own and the
 * rows where the header and the data begin, both starting at 1. Each value sits in an UndoAware
 * wrapper or an UndoAwareList owned by this sheet. The identifier is rebuilt on each read from the
 * owning template and the sheet name.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ExcelDataImporter.Model
{
    [ModelClass("ExcelDataImporter", "ExcelSheet", SdkName = "ExcelDataImporter$ExcelSheet")]
    public sealed class ExcelSheet : MappingSource<ExcelTemplateContents>, IHasUsages
    {
        public const int DEFAULT_HEADER_ROW_STARTS_AT = 1;
        public const int DEFAULT_DATA_ROW_STARTS_AT = 1;
        private readonly UndoAware<Reference> _reference;
        private readonly UndoAware<int> _headerRowStartsAt;
        private readonly UndoAware<int> _dataRowStartsAt;
        private readonly UndoAware<EntityIdentifier?> _entityId;
        private readonly UndoAwareList<ColumnAttributeMapping> columnAttributeMappings;
        private readonly UndoAware<DataImporterElement> _excelRootElement;
        public ExcelSheet(ExcelTemplateContents container, string name)
            : base(container, name)
        {
            // IndexReference's own default index is 1, so a new sheet refers by index 1 until its
            // Reference is changed.
            _reference = new UndoAware<Reference>(this, new IndexReference(this));
            _headerRowStartsAt = new UndoAware<int>(this, DEFAULT_HEADER_ROW_STARTS_AT);
            // The row setters store any int as given; no range is enforced here, so 0 or a
            // negative row is kept.
            _dataRowStartsAt = new UndoAware<int>(this, DEFAULT_DATA_ROW_STARTS_AT);
            this._entityId = new UndoAware<EntityIdentifier?>(this, null);
            this.columnAttributeMappings = new UndoAwareList<ColumnAttributeMapping>(this);
            _excelRootElement = new UndoAware<DataImporterElement>(this, new DataImporterElement(this));
        }
        
        [UsedImplicitly]
        private ExcelSheet(ExcelTemplateContents container) : this(container, "")
        {
        }

        public override IMappingSourceIdentifier Identifier
        {
            // The contents' container supplies the template identifier, and building a fresh
            // identifier per read follows any rename.
            get { return new ExcelSheetIdentifier(Container.Container.Identifier, Name); }
        }
        public override Element RootElement
        {
            get { return ExcelRootElement; }
        }
        public override MappingSourceReference ToMappingSourceReference()
        {
            // The cast holds because Identifier always builds an ExcelSheetIdentifier. The new
            // reference has a null container.
            return new ExcelSheetMappingSourceReference(null, (ExcelSheetIdentifier)Identifier);
        }
        [ModelProperty("Reference", RetentionType.Internal, SdkName = "reference")]
        public Reference Reference
        {
            get { return this._reference.Value; }
            // Null is refused before storing. The new reference is then given this sheet as its
            // container.
            set { if (value == null) throw new System.ArgumentNullException("value"); this._reference.Value = value; value.Container = this; }
        }

        [ModelProperty("HeaderRowStartsAt", RetentionType.Internal, SdkName = "headerRowStartsAt")]
        public int HeaderRowStartsAt
        {
            get { return this._headerRowStartsAt.Value; }
            set { this._headerRowStartsAt.Value = value; }
        }

        [ModelProperty("DataRowStartsAt", RetentionType.Internal, SdkName = "dataRowStartsAt")]
        public int DataRowStartsAt
        {
            get { return this._dataRowStartsAt.Value; }
            set { this._dataRowStartsAt.Value = value; }
        }
        
        [ModelProperty("Entity", RetentionType.Internal, SdkName = "entity", Optional = true)]
        public EntityIdentifier? EntityId
        {
            get { return this._entityId.Value; }
            set { this._entityId.Value = value; }
        }
        
        [ModelProperty("ColumnAttributeMappings", RetentionType.Internal, SdkName = "columnAttributeMappings")]
        public IList<ColumnAttributeMapping> ColumnAttributeMappings
        {
            get
            {
                // The owned list itself is returned, so edits go straight into this sheet's
                // mappings.
                return this.columnAttributeMappings;
            }
        }
        
        [ModelProperty("ExcelRootElement", RetentionType.Internal, SdkName = "excelRootElement")]
        public DataImporterElement ExcelRootElement
        {
            get { return _excelRootElement.Value; }
            // Uses the same order as Reference: check for null, store, then set Container to this
            // sheet.
            set { if (value == null) throw new System.ArgumentNullException("value"); this._excelRootElement.Value = value; value.Container = this; }
        }
        public void CollectUsages(AddUsageCallback addUsage)
        {
            // Only the entity is reported, and EntityId stays null until it is set.
            addUsage.Invoke(this, this.EntityId, "Entity");
        }
    }
}
