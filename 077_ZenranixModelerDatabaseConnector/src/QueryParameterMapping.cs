/*
 * Binds a value expression to a named query parameter inside an ExecuteDatabaseQueryAction. The
 * name and the optional expression are kept in undoable fields, and the object reports the
 * expression's references for usage lookups.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DatabaseConnector;
#pragma warning disable 1591

[ModelClass("DatabaseConnector", "QueryParameterMapping", SdkName = "DatabaseConnector$QueryParameterMapping")]
public sealed class QueryParameterMapping : DocumentObject<ExecuteDatabaseQueryAction>, IHasUsages {

	public const string DEFAULT_PARAMETER_NAME = "";
	private readonly UndoAware<string> _parameterName;
	private readonly UndoAware<MicroflowExpression?> _value;

	public QueryParameterMapping(ExecuteDatabaseQueryAction container) : base(container) {
		this._parameterName = new UndoAware<string>(this, "");
		this._value = new UndoAware<MicroflowExpression?>(this, null);
	}

	[ModelProperty("ParameterName", RetentionType.Compulsory, SdkName = "parameterName")]
	public string ParameterName {
		get => this._parameterName.Value;
		set => this._parameterName.Value = value;
	}

	[ModelProperty("Value", RetentionType.Compulsory, SdkName = "value", Optional = true)]
	public MicroflowExpression? Value {
		get => this._value.Value;
		set => this._value.Value = value;
	}

	/// <summary>
	/// When no expression is set nothing is reported; otherwise the expression reports its own
	/// usages, tagged with this mapping and the Value property name.
	/// </summary>
	public void CollectUsages(AddUsageCallback addUsage) {
		if (this.Value != null) {
			this.Value.CollectUsages(addUsage, this, "Value");
		}
	}
}
#pragma warning restore 1591
