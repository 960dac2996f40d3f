/*
 * Range choices: all, first, or custom, with All as zero.
 */
namespace Zenranix.Modeler.Microflows.Actions
{
	public enum RangeTypeEnum
	{
		All,
		First,
		Custom,
	}
}
