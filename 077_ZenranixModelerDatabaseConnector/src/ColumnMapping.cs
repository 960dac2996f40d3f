/*
 * Maps one column of a table mapping to a domain-model attribute, with an optional SQL data type,
 * and keeps each part in an undo-aware field. A data type that is set is re-parented to this
 * mapping, while the attribute is only referenced by its identifier. Usage collection reports that
 * attribute reference so it can be tracked.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DatabaseConnector
{
    [
        ModelClass("DatabaseConnector", "ColumnMapping", SdkName = "DatabaseConnector$ColumnMapping")
    ]
    public sealed class ColumnMapping : DocumentObject<TableMapping>, IHasUsages
    {
        public const string DEFAULT_COLUMN_NAME = "";
        
        private readonly UndoAware<string> _columnName;
        private readonly UndoAware<SqlDataType> _sqlDataType;
        private readonly UndoAware<AttributeIdentifier> _attributeId;

        public ColumnMapping (TableMapping container) : base(container)
        {
            _columnName = new UndoAware<string>(this, DEFAULT_COLUMN_NAME);
            _sqlDataType = new UndoAware<SqlDataType>(this);
            _attributeId = new UndoAware<AttributeIdentifier>(this);
        }

        [
            ModelProperty("ColumnName", RetentionType.Persistable, SdkName = "columnName")
        ]
        public string ColumnName
        {
            get => _columnName.Value;
            set => _columnName.Value = value;
        }

        [
            ModelProperty("SqlDataType", RetentionType.Persistable, SdkName = "sqlDataType", Optional = true)
        ]
        public SqlDataType? SqlDataType
        {
            get => _sqlDataType.Value;
            set
            {
                _sqlDataType.Value = value;
                if(value != null)
                    value.Container = this;
            }
        }

        [
            ModelProperty("Attribute", RetentionType.Persistable, SdkName = "attribute")
        ]
        public AttributeIdentifier AttributeId
        {
            get => _attributeId.Value;
            set
            {
                // The attribute reference is required. A null is rejected before the undo-aware
                // field is touched, so the previous identifier stays in place.
                if(value == null)
                    throw new ArgumentNullException(nameof(value));

                _attributeId.Value = value;
            }
        }

        public void CollectUsages (AddUsageCallback addUsage)
        {
            // Reports the attribute identifier under the label "Attribute"; it is the only
            // reference this mapping reports.
            addUsage(this, AttributeId, "Attribute");
        }
    }
}
