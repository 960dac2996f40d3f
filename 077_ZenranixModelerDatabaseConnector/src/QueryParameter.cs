/*
 * Models one parameter of a database query as an undoable document object owned by a
 * DatabaseQuery. Each property is backed by an UndoAware field, so edits go through the undo
 * system. The SQL type and table mapping are optional child objects that are re-parented when set.
 * The data type is stored in a private, non-null storage object and exposed publicly as a DataType
 * converted on each get and set.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DatabaseConnector;
#pragma warning disable 1591

[ModelClass("DatabaseConnector", "QueryParameter", SdkName = "DatabaseConnector$QueryParameter")]
public sealed class QueryParameter : DocumentObject<DatabaseQuery> {

	/// <summary>
	/// These default constants repeat the initial values given to the fields in the constructor, so
	/// both must be kept in step when a default changes.
	/// </summary>
	public const string DEFAULT_PARAMETER_NAME = "";
	public const string DEFAULT_DEFAULT_VALUE = "";
	public const QueryParameterMode DEFAULT_MODE = QueryParameterMode.Unknown;
	public const string DEFAULT_DATABASE_PARAMETER_NAME = "";
	public const bool DEFAULT_EMPTY_VALUE_BECOMES_NULL = false;
	private readonly UndoAware<string> _parameterName;
	private readonly UndoAware<SqlDataType?> _sqlDataType;
	private readonly UndoAware<DataTypeStorage> _dataType;
	private readonly UndoAware<string> _defaultValue;
	private readonly UndoAware<QueryParameterMode> _mode;
	private readonly UndoAware<string> _databaseParameterName;
	private readonly UndoAware<bool> _emptyValueBecomesNull;
	private readonly UndoAware<TableMapping?> _tableMapping;

	public QueryParameter(DatabaseQuery container) : base(container) {
		this._parameterName = new UndoAware<string>(this, "");
		this._sqlDataType = new UndoAware<SqlDataType?>(this, null);
		// The data type starts as an UnknownType owned by this parameter rather than null, because
		// the storage property below refuses null.
		this._dataType = new UndoAware<DataTypeStorage>(this, new UnknownType(this));
		this._defaultValue = new UndoAware<string>(this, "");
		this._mode = new UndoAware<QueryParameterMode>(this, QueryParameterMode.Unknown);
		this._databaseParameterName = new UndoAware<string>(this, "");
		this._emptyValueBecomesNull = new UndoAware<bool>(this, false);
		this._tableMapping = new UndoAware<TableMapping?>(this, null);
	}

	[ModelProperty("ParameterName", RetentionType.Compulsory, SdkName = "parameterName")]
	public string ParameterName {
		get => this._parameterName.Value;
		set => this._parameterName.Value = value;
	}

	[ModelProperty("SqlDataType", RetentionType.Compulsory, SdkName = "sqlDataType", Optional = true)]
	public SqlDataType? SqlDataType {
		get => this._sqlDataType.Value;
		// After assigning a non-null SQL type, its Container is pointed at this parameter so the
		// child knows its owner; assigning null only clears the field.
		set {
			this._sqlDataType.Value = value;
			if (value != null) {
				value.Container = this;
			}
		}
	}

	/// <summary>
	/// Private because callers work with the DataType property; the model attribute still exposes
	/// it for storage under the dataType name.
	/// </summary>
	[ModelProperty("DataType", RetentionType.Compulsory, SdkName = "dataType")]
	private DataTypeStorage DataTypeStorage {
		get => this._dataType.Value!;
		set {
			// Null is rejected here, which keeps the getter's non-null assertion valid.
			if (value == null) {
				throw new ArgumentNullException(nameof(value));
			}
			this._dataType.Value = value;
			value.Container = this;
		}
	}

	[ModelProperty("DefaultValue", RetentionType.Compulsory, SdkName = "defaultValue")]
	public string DefaultValue {
		get => this._defaultValue.Value;
		set => this._defaultValue.Value = value;
	}

	[ModelProperty("Mode", RetentionType.Compulsory, SdkName = "mode")]
	public QueryParameterMode Mode {
		get => this._mode.Value;
		set => this._mode.Value = value;
	}

	[ModelProperty("DatabaseParameterName", RetentionType.Compulsory, SdkName = "databaseParameterName")]
	public string DatabaseParameterName {
		get => this._databaseParameterName.Value;
		set => this._databaseParameterName.Value = value;
	}

	[ModelProperty("EmptyValueBecomesNull", RetentionType.Compulsory, SdkName = "emptyValueBecomesNull")]
	public bool EmptyValueBecomesNull {
		get => this._emptyValueBecomesNull.Value;
		set => this._emptyValueBecomesNull.Value = value;
	}

	[ModelProperty("TableMapping", RetentionType.Compulsory, SdkName = "tableMapping", Optional = true)]
	public TableMapping? TableMapping {
		get => this._tableMapping.Value;
		set {
			this._tableMapping.Value = value;
			if (value != null) {
				value.Container = this;
			}
		}
	}

	public DataType DataType {
		get => this.DataTypeStorage.ToDataType();
		// The setter passes the current storage along with the new DataType to
		// DataTypeStorageUtil, then stores the result through the private property, which also
		// sets its Container.
		set => this.DataTypeStorage = DataTypeStorageUtil.FromDataType(this.DataTypeStorage, value);
	}
}
#pragma warning restore 1591
