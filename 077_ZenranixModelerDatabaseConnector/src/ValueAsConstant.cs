/*
 * Additional property value that points at a model constant rather than holding literal text. The
 * reference is optional, undoable, and reported as a usage so the constant's usages include it.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DatabaseConnector;
#pragma warning disable 1591

[ModelClass("DatabaseConnector", "ValueAsConstant", SdkName = "DatabaseConnector$ValueAsConstant")]
public sealed class ValueAsConstant : AdditionalPropertyValue, IHasUsages {

	private readonly UndoAware<ConstantIdentifier?> _valueId;

	public ValueAsConstant(AdditionalProperty container) : base(container) {
		this._valueId = new UndoAware<ConstantIdentifier?>(this, null);
	}

	[ModelProperty("Value", RetentionType.Compulsory, SdkName = "value", Optional = true)]
	public ConstantIdentifier? ValueId {
		get => this._valueId.Value;
		set => this._valueId.Value = value;
	}

	/// <summary>
	/// ValueId is passed as it stands, so it is handed over as null when no constant is chosen.
	/// </summary>
	public void CollectUsages(AddUsageCallback addUsage) {
		addUsage(this, this.ValueId, "Value");
	}
}
#pragma warning restore 1591
