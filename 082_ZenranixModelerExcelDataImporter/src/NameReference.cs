/*
 * A Reference that picks its target by name and is the name-based counterpart to IndexReference.
 * It can replace the default IndexReference through the Reference setters of
 * ColumnAttributeMapping or ExcelSheet.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ExcelDataImporter.Model
{
    [ModelClass("ExcelDataImporter", "NameReference", SdkName = "ExcelDataImporter$NameReference")]
    public sealed class NameReference : Reference
    {
        public const string DEFAULT_REFERENCED_NAME = "";
        private readonly UndoAware<string> _referencedName;
        public NameReference(IDocumentObject container)
            : base(container)
        {
            _referencedName = new UndoAware<string>(this, DEFAULT_REFERENCED_NAME);
        }
        
        [ModelProperty("ReferencedName", RetentionType.Internal, SdkName = "referencedName")]
        public string ReferencedName
        {
            get { return _referencedName.Value; }
            // The text is stored unchanged; nothing here checks that a matching target exists.
            set { _referencedName.Value = value; }
        }
    }
}
