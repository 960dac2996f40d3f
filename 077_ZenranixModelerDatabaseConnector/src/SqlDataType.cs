/*
 * Abstract base for SQL data types in the database connector model, holding only an undoable type
 * name. It can be owned by any document object, such as a QueryParameter, which sets its
 * Container.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DatabaseConnector;
#pragma warning disable 1591

[ModelClass("DatabaseConnector", "SqlDataType", SdkName= "DatabaseConnector$SqlDataType")]
public abstract class SqlDataType : DocumentObject<IDocumentObject> {

	public const string DEFAULT_DATA_TYPE_NAME = "";
	private readonly UndoAware<string> _dataTypeName;

	/// <summary>
	/// The type name starts as an empty string, matching DEFAULT_DATA_TYPE_NAME.
	/// </summary>
	protected SqlDataType(IDocumentObject container) : base(container) {
		this._dataTypeName = new UndoAware<string>(this, "");
	}

	[ModelProperty("DataTypeName", RetentionType.Compulsory, SdkName = "dataTypeName")]
	public string DataTypeName {
		get => this._dataTypeName.Value;
		set => this._dataTypeName.Value = value;
	}
}
#pragma warning restore 1591
