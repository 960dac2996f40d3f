/*
 * Aggregate functions: sum, average, count, minimum and maximum.
 */
namespace Zenranix.Modeler.Microflows.Actions
{
	public enum AggregateFunctionEnum
	{
		Sum,
		Average,
		Count,
		Minimum,
		Maximum
	}
}
