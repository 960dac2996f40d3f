using Zenranix.Modeler.Common;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System;
using DomainModels = Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.DataStorage.DataSets
{
    /// <summary>
    /// Represents an instance of a Data Sets Column.
    /// </summary>
    [SelectableElement]
    [ModelClass("DataSets", "DataSetColumn", SdkName = "DataSets$DataSetColumn")]
    public sealed class DataSetColumn : DocumentObject<JavaDataSetSource>, ICheckable, IDataSetColumn
    {
        /// <summary>
        /// Returns the naming configuration for this kind of document.
        /// </summary>
        public static NameConfig NameConfig
        {
            // Columns use the strict naming rules, so Check reports names that the generated Java
            // cannot use as a map key or identifier.
            get { return NameConfig.Strict; }
        }

        public const string DEFAULT_NAME = "Column";

        /// <summary>
        /// Returns the type of this column.
        /// </summary>
        public DataType Type
        {
            get
            {
                // The type is always rebuilt from the stored form, so callers get a fresh DataType
                // rather than the object held in the undo history.
                return ColumnTypeStorage.ToDataType();
            }
            set
            {
                // FromDataType receives the current storage as well as the new type, and its
                // result goes through the setter so the container is reset.
                ColumnTypeStorage = DataTypeStorageUtil.FromDataType(ColumnTypeStorage, value);
            }
        }

        private string GetColumnTypeRuntime()
        {
            // Round-trips through DataType so the runtime string matches the storage form that the
            // runtime reads, not the modeler's storage object.
            return ColumnTypeStorage.ToDataType().ToStorage();
        }

        /// <summary>
        /// Checks the settings
        /// </summary>
        /// <param name="problems"></param>
        public void Check(IProblems problems)
        {
            Common.ProblemsUtil.CheckName(problems, NameConfig, this, this.Name);
        }

        public DataSetColumn(JavaDataSetSource container)
            : base(container)
        {
            // Both fields are undo-aware, so renames and type changes made in the modeler can be
            // undone; a new column starts as "Column" of type String.
            _name = new UndoAware<string>(this, DEFAULT_NAME);
            _columnType = new UndoAware<DataTypeStorage>(this, new StringType(this));
        }

        /// <summary>
        /// Gets or sets the name.
        /// Should be unique within scope of the <see cref="JavaDataSetSource"/> it's contained in.
        /// </summary>
        [ModelProperty("Name", SdkName = "name")]
        public string Name
        {
            get { return _name.Value; }
            set { _name.Value = value; }
        }
        private readonly UndoAware<string> _name;

        /// <summary>
        /// Gets or sets the type of the column.
        /// </summary>
        [ModelProperty("ColumnType", RetentionType.Consistent, SdkName = "columnType")]
        private DataTypeStorage ColumnTypeStorage
        {
            get
            {
                return _columnType.Value;
            }
            set
            {
                // A null type would leave the column with no kind, and ColumnTypeClass in the
                // generator would then fail.
                if (value == null)
                    throw new ArgumentNullException("value");

                _columnType.Value = value;
                // The container is set after the value is stored so that the storage object
                // belongs to this column for undo and resolution.
                value.Container = this;
            }
        }
        private readonly UndoAware<DataTypeStorage> _columnType;

        /// <summary>
        /// Runtime-only property: it is computed from ColumnTypeStorage on each read and has no
        /// setter of its own.
        /// </summary>
        [ModelProperty("Type", RetentionType.Runtime, SdkName = "columnTypeRuntime")]
        private string ColumnTypeRuntime
        {
            get { return GetColumnTypeRuntime(); }
        }
    }
}
