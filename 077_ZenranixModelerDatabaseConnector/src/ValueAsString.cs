/*
 * Additional property value that holds literal text, kept in an undoable field that starts empty,
 * matching DEFAULT_VALUE.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DatabaseConnector;
#pragma warning disable 1591

[ModelClass("DatabaseConnector", "ValueAsString", SdkName = "DatabaseConnector$ValueAsString")]
public sealed class ValueAsString : AdditionalPropertyValue {

	public const string DEFAULT_VALUE = "";
	private readonly UndoAware<string> _value;

	public ValueAsString(AdditionalProperty container) : base(container) {
		this._value = new UndoAware<string>(this, "");
	}

	/// <summary>
	/// Unlike the constant variant, this value is plain text and reports no usages.
	/// </summary>
	[ModelProperty("Value", RetentionType.Compulsory, SdkName = "value")]
	public string Value {
		get => this._value.Value;
		set => this._value.Value = value;
	}
}
#pragma warning restore 1591
