/*
 * Points from a mapping document at a CSV sheet by holding that sheet's identifier.
 * MappingSourceId returns the identifier unresolved, while MappingSource resolves it on every
 * read. The identifier can't be null, and its setter is private, so it is fixed from outside once
 * constructed.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ExcelDataImporter.Model
{
    [ModelClass("ExcelDataImporter", "CsvSheetMappingSourceReference", SdkName = "ExcelDataImporter$CsvSheetMappingSourceReference")]
    public sealed class CsvSheetMappingSourceReference : MappingSourceReference, IHasUsages
    {
        private readonly UndoAware<CSVSheetIdentifier> _csvSheetId;
        [ModelProperty("CsvSheet", RetentionType.Unspecified, SdkName = "csvSheet")]
        public CSVSheetIdentifier CsvSheetId
        {
            get { return this._csvSheetId.Value; }
            private set { if (value == null) throw new System.ArgumentNullException("value"); this._csvSheetId.Value = value; }
        }
        
        public CsvSheetMappingSourceReference(MappingDocument? container, [NotNull] CSVSheetIdentifier csvSheetId) : base(container)
        {
            if (csvSheetId == null) throw new System.ArgumentNullException("csvSheetId");
            this._csvSheetId = new UndoAware<CSVSheetIdentifier>(this, csvSheetId);
        }
        
        [UsedImplicitly]
        private CsvSheetMappingSourceReference(MappingDocument? container) : this(container, CSVSheetIdentifier.FromString("Dummy.Mapping.CsvSheet"))
        {
        }
        public override IMappingSourceIdentifier MappingSourceId
        {
            get { return CsvSheetId; }
        }
        public override IMappingSource MappingSource
        {
            // Resolution runs on every access with this reference as context; nothing is cached,
            // so a later rename or removal of the sheet shows up here.
            get { return CsvSheetId.Resolve(this); }
        }
        public void CollectUsages(AddUsageCallback addUsage)
        {
            // Reports the sheet link under the label Csv sheet.
            addUsage.Invoke(this, this.CsvSheetId, "Csv sheet");
        }
    }
}
