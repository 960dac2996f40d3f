/*
 * Ways a change action item alters a value: set, add or remove.
 */
namespace Zenranix.Modeler.Microflows.Actions
{
	public enum ChangeActionItemType
	{
		Set,
		Add,
		Remove,
	}
}
