/*
 * An SQL data type that carries a length, kept in an undo-aware int that starts at zero. It
 * accepts any document object as container, which fits the way ColumnMapping re-parents its
 * SqlDataType to itself.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DatabaseConnector
{
    [
        ModelClass("DatabaseConnector", "LimitedLengthSqlDataType", SdkName = "DatabaseConnector$LimitedLengthSqlDataType")
    ]
    public sealed class LimitedLengthSqlDataType : SqlDataType
    {
        public const int DEFAULT_LENGTH = 0;
        
        private readonly UndoAware<int> _length;

        public LimitedLengthSqlDataType (IDocumentObject container) : base(container)
        {
            _length = new UndoAware<int>(this, DEFAULT_LENGTH);
        }

        [
            ModelProperty("Length", RetentionType.Persistable, SdkName = "length")
        ]
        public int Length
        {
            get => _length.Value;
            // No range check is made, so zero or negative lengths are stored as given.
            set => _length.Value = value;
        }
    }
}
