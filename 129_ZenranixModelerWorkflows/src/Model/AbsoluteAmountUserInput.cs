/*
 * Target-user input that adds one integer amount, kept in an UndoAware wrapper so edits go through
 * undo handling; it starts at 2, the same value as DEFAULT_AMOUNT.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Workflows.Model;

[UINameAttribute("Absolute number")]
[ModelClass("Workflows", "AbsoluteAmountUserInput", SdkName = "Workflows$AbsoluteAmountUserInput")]
public sealed class AbsoluteAmountUserInput : TargetUserInput
{
	public const int DEFAULT_AMOUNT = 2;

	private readonly UndoAware<int> _amount;

	public AbsoluteAmountUserInput(IDocumentObject container)
		: base(container)
	{
		_amount = new UndoAware<int>(this, 2);
	}

	[ModelProperty("Amount", RetentionType.Identifier, SdkName = "amount")]
	public int Amount
	{
		get
		{
			return _amount.Value;
		}
		set
		{
			// Any int is stored as given.
			_amount.Value = value;
		}
	}
}
