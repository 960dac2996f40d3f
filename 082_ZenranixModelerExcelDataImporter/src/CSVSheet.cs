/*
 * Models one CSV sheet of a template as a mapping source. It keeps the parsing settings
 * (delimiter, quote, escape, header flag), an optional target entity, the column-to-attribute
 * mappings and a root element. Each of these is held in an UndoAware wrapper or an UndoAwareList
 * created with this sheet as owner. The identifier is rebuilt on every read from the owning
 * template's identifier plus the sheet name, and ToMappingSourceReference wraps that identifier in
 * a new reference. CollectUsages reports only the entity link.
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
    [ModelClass("ExcelDataImporter", "CSVSheet", SdkName = "ExcelDataImporter$CSVSheet")]
    public sealed class CSVSheet : MappingSource<CSVTemplateContents>, IHasUsages
    {
        public const string DEFAULT_DELIMITER = "";
        public const string DEFAULT_QUOTE_CHAR = "";
        public const string DEFAULT_ESCAPE_CHAR = "";
        public const bool DEFAULT_HEADER_INCLUDED = true;
        private readonly UndoAware<string> _delimiter;
        private readonly UndoAware<string> _quoteChar;
        private readonly UndoAware<string> _escapeChar;
        private readonly UndoAware<bool> _headerIncluded;
        /// <summary>
        /// Starts null, and CollectUsages passes it on even while it is unset.
        /// </summary>
        private readonly UndoAware<EntityIdentifier?> _entityId;
        private readonly UndoAwareList<ColumnAttributeMapping> columnAttributeMappings;
        private readonly UndoAware<DataImporterElement> _csvRootElement;
        public CSVSheet(CSVTemplateContents container, string name)
            : base(container, name)
        {
            _delimiter = new UndoAware<string>(this, DEFAULT_DELIMITER);
            _quoteChar = new UndoAware<string>(this, DEFAULT_QUOTE_CHAR);
            _escapeChar = new UndoAware<string>(this, DEFAULT_ESCAPE_CHAR);
            _headerIncluded = new UndoAware<bool>(this, DEFAULT_HEADER_INCLUDED);
            this._entityId = new UndoAware<EntityIdentifier?>(this, null);
            this.columnAttributeMappings = new UndoAwareList<ColumnAttributeMapping>(this);
            // The root element is created here with this sheet as its container, and the setter
            // refuses null, so RootElement is never null through this class.
            _csvRootElement = new UndoAware<DataImporterElement>(this, new DataImporterElement(this));
        }
        
        /// <summary>
        /// Chains to the public constructor with an empty name, so every field gets the same
        /// defaults as a named sheet.
        /// </summary>
        [UsedImplicitly]
        private CSVSheet(CSVTemplateContents container) : this(container, "")
        {
        }

        public override IMappingSourceIdentifier Identifier
        {
            // A new identifier is built on each read from the contents' own container, whose
            // Identifier serves as the template part. A renamed sheet therefore yields a matching
            // identifier at once.
            get { return new CSVSheetIdentifier(Container.Container.Identifier, Name); }
        }
        public override Element RootElement
        {
            get { return CsvRootElement; }
        }
        public override MappingSourceReference ToMappingSourceReference()
        {
            // The cast holds because Identifier always builds a CSVSheetIdentifier. The reference
            // is created with a null container.
            return new CsvSheetMappingSourceReference(null, (CSVSheetIdentifier)Identifier);
        }
        
        [ModelProperty("Delimiter", RetentionType.Internal, SdkName = "delimiter")]
        public string Delimiter
        {
            get { return this._delimiter.Value; }
            set { this._delimiter.Value = value; }
        }
        
        [ModelProperty("QuoteChar", RetentionType.Internal, SdkName = "quoteChar")]
        public string QuoteChar
        {
            get { return this._quoteChar.Value; }
            set { this._quoteChar.Value = value; }
        }
        
        [ModelProperty("EscapeChar", RetentionType.Internal, SdkName = "escapeChar")]
        public string EscapeChar
        {
            get { return this._escapeChar.Value; }
            set { this._escapeChar.Value = value; }
        }
        
        [ModelProperty("HeaderIncluded", RetentionType.Internal, SdkName = "headerIncluded")]
        public bool HeaderIncluded
        {
            get { return this._headerIncluded.Value; }
            set { this._headerIncluded.Value = value; }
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
                // Returns the owned list itself, not a copy, so callers add and remove mappings
                // directly on this sheet's list.
                return this.columnAttributeMappings;
            }
        }
        
        [ModelProperty("CsvRootElement", RetentionType.Internal, SdkName = "csvRootElement")]
        public DataImporterElement CsvRootElement
        {
            get { return _csvRootElement.Value; }
            // Null is rejected before anything is stored. After storing, the element's Container
            // is pointed at this sheet so that the new root is owned by it.
            set { if (value == null) throw new System.ArgumentNullException("value"); this._csvRootElement.Value = value; value.Container = this; }
        }
        public void CollectUsages(AddUsageCallback addUsage)
        {
            // Column mappings are not walked here; each ColumnAttributeMapping has its own
            // CollectUsages for its attribute.
            addUsage.Invoke(this, this.EntityId, "Entity");
        }
    }
}
