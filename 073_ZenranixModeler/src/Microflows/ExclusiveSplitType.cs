/*
 * An exclusive split decides either by expression or by rule.
 */
namespace Zenranix.Modeler.Microflows
{
	public enum ExclusiveSplitType
	{
		Expression,
		Rule
	}
}
