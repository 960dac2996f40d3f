/*
 * Condition outcome that matches on a boolean value and is created inside a
 * ConditionOutcomeActivity; the value is undo-tracked, starts false, and Caption shows it as text.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Workflows.Model;

[ModelClass("Workflows", "BooleanConditionOutcome", SdkName = "Workflows$BooleanConditionOutcome")]
public sealed class BooleanConditionOutcome : ConditionOutcome
{
	public const bool DEFAULT_VALUE = false;

	private readonly UndoAware<bool> _value;

	internal override string Caption
	{
		get
		{
			// Lowercase literals, unlike bool.ToString, which gives "False" or "True".
			if (!Value)
			{
				return "false";
			}
			return "true";
		}
	}

	public BooleanConditionOutcome(ConditionOutcomeActivity container)
		: base(container)
	{
		_value = new UndoAware<bool>(this, DEFAULT_VALUE);
	}

	[ModelProperty("Value", RetentionType.Identifier, SdkName = "value", IsPublic = true)]
	public bool Value
	{
		get
		{
			return _value.Value;
		}
		set
		{
			_value.Value = value;
		}
	}
}
