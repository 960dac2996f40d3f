/*
 * Points from a mapping document at an Excel sheet by holding that sheet's identifier.
 * MappingSourceId returns the identifier as stored, while MappingSource resolves it on every read.
 * The identifier can't be null, and only this class can replace it after construction.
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
    [ModelClass("ExcelDataImporter", "ExcelSheetMappingSourceReference", SdkName = "ExcelDataImporter$ExcelSheetMappingSourceReference")]
    public sealed class ExcelSheetMappingSourceReference : MappingSourceReference, IHasUsages
    {
        private readonly UndoAware<ExcelSheetIdentifier> _excelSheetId;
        [ModelProperty("ExcelSheet", RetentionType.Unspecified, SdkName = "excelSheet")]
        public ExcelSheetIdentifier ExcelSheetId
        {
            get { return this._excelSheetId.Value; }
            private set { if (value == null) throw new System.ArgumentNullException("value"); this._excelSheetId.Value = value; }
        }
        
        public ExcelSheetMappingSourceReference(MappingDocument? container, [NotNull] ExcelSheetIdentifier excelSheetId) : base(container)
        {
            if (excelSheetId == null) throw new System.ArgumentNullException("excelSheetId");
            this._excelSheetId = new UndoAware<ExcelSheetIdentifier>(this, excelSheetId);
        }
        
        [UsedImplicitly]
        private ExcelSheetMappingSourceReference(MappingDocument? container) : this(container, ExcelSheetIdentifier.FromString("Dummy.Mapping.ExcelSheet"))
        {
        }
        public override IMappingSourceIdentifier MappingSourceId
        {
            get { return ExcelSheetId; }
        }
        public override IMappingSource MappingSource
        {
            // Resolves on each access with this reference as context and caches nothing, so
            // changes to the sheet are seen at once.
            get { return ExcelSheetId.Resolve(this); }
        }
        public void CollectUsages(AddUsageCallback addUsage)
        {
            // Reports the sheet link under the label Excel sheet.
            addUsage.Invoke(this, this.ExcelSheetId, "Excel sheet");
        }
    }
}
