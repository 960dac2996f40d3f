/*
 * Lets an object report, through a read-only flag, whether it is excluded.
 */
namespace Zenranix.Modeler.Storage
{
	public interface IExcludable
	{
		bool Excluded { get; }
	}
}
