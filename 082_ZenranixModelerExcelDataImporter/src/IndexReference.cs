/*
 * A Reference that picks its target by number. The number starts at 1 and is held in an undo-aware
 * field.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ExcelDataImporter.Model
{
    [ModelClass("ExcelDataImporter", "IndexReference", SdkName = "ExcelDataImporter$IndexReference")]
    public sealed class IndexReference : Reference
    {
        public const int DEFAULT_REFERENCED_INDEX = 1;
        private readonly UndoAware<int> _referencedIndex;
        public IndexReference(IDocumentObject container)
            : base(container)
        {
            // Uses DEFAULT_REFERENCED_INDEX, so the references created by ColumnAttributeMapping
            // and ExcelSheet start at index 1.
            _referencedIndex = new UndoAware<int>(this, DEFAULT_REFERENCED_INDEX);
        }
        
        [ModelProperty("ReferencedIndex", RetentionType.Internal, SdkName = "referencedIndex")]
        public int ReferencedIndex
        {
            get { return _referencedIndex.Value; }
            // Any int is stored as given; no range is checked here.
            set { _referencedIndex.Value = value; }
        }
    }
}
