using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// Sends the analytics event of a deletion; the Deleter calls it once for each unit it deletes.
	/// </summary>
	public interface IDeleterAnalytics
	{
		void LogDeletion(IStorageUnit unit);
	}
}
