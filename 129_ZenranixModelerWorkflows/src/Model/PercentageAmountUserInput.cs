/*
 * A TargetUserInput variant that holds one integer percentage.
 */
namespace Zenranix.Modeler.Workflows.Model;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

[UINameAttribute("Percentage")]
[ModelClass("Workflows", "PercentageAmountUserInput", SdkName = "Workflows$PercentageAmountUserInput")]
public sealed class PercentageAmountUserInput : TargetUserInput
{
	public const int DEFAULT_PERCENTAGE = 100;

	readonly UndoAware<int> _percentage;

	public PercentageAmountUserInput(IDocumentObject container) : base(container)
	{
		// Starts at DEFAULT_PERCENTAGE (100); the setter does not check the range, so negative
		// values or values above 100 are stored as given.
		_percentage = new UndoAware<int>(this, DEFAULT_PERCENTAGE);
	}

	[ModelProperty("Percentage", RetentionType.Reference, SdkName = "percentage")]
	public int Percentage
	{
		get { return _percentage.Value; }
		set { _percentage.Value = value; }
	}
}
