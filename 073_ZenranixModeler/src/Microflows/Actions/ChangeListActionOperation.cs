/*
 * List change operations: set, add, remove and clear, with Set as zero.
 */
namespace Zenranix.Modeler.Microflows.Actions
{
	public enum ChangeListActionOperation
	{
		Set,
		Add,
		Remove,
		Clear,
	}
}
