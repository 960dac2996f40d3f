/*
 * Maps a database table to an entity, with a list of column mappings, as an undoable document
 * object. It may be owned by any document object, such as a query or a query parameter. The name
 * and entity live in UndoAware fields and the columns in an UndoAwareList, so edits are undoable.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DatabaseConnector;
#pragma warning disable 1591

[ModelClass("DatabaseConnector", "TableMapping", SdkName = "DatabaseConnector$TableMapping")]
public sealed class TableMapping : DocumentObject<IDocumentObject>, IHasUsages {

	public const string DEFAULT_TABLE_NAME = "";
	private readonly UndoAware<string> _tableName;
	private readonly UndoAware<EntityIdentifier?> _entityId;
	private readonly UndoAwareList<ColumnMapping> columns;

	public TableMapping(IDocumentObject container) : base(container) {
		this._tableName = new UndoAware<string>(this, "");
		this._entityId = new UndoAware<EntityIdentifier?>(this, null);
		this.columns = new UndoAwareList<ColumnMapping>(this);
	}

	[ModelProperty("TableName", RetentionType.Compulsory, SdkName = "tableName")]
	public string TableName {
		get => this._tableName.Value;
		set => this._tableName.Value = value;
	}

	/// <summary>
	/// The setter throws on null, but the field starts as null in the constructor, so this getter
	/// can return null until an entity is assigned.
	/// </summary>
	[ModelProperty("Entity", RetentionType.Compulsory, SdkName = "entity")]
	public EntityIdentifier EntityId {
		get => this._entityId.Value!;
		set => this._entityId.Value = value ?? throw new ArgumentNullException(nameof(value));
	}

	[ModelProperty("Columns", RetentionType.Compulsory, SdkName = "columns")]
	public IList<ColumnMapping> Columns => this.columns;

	/// <summary>
	/// Reports the mapped entity under the Entity property name so that finding usages of an entity
	/// includes this mapping.
	/// </summary>
	public void CollectUsages(AddUsageCallback addUsage) {
		addUsage(this, this.EntityId, "Entity");
	}
}
#pragma warning restore 1591
