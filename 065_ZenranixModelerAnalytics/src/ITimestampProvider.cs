/*
 * Contract for reading the current time as a single long value.
 */
namespace Zenranix.Modeler.Analytics;

public interface ITimestampProvider
{
	long Now { get; }
}
