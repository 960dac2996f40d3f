/*
 * Load and Save move one whole SerializablePerformanceBotHistory, with no partial updates.
 */
using Zenranix.Modeler.ObleVio.PerformanceBot.Serialization.History;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Persistence
{
	public interface IInspectionHistoryPersistence
	{
		SerializablePerformanceBotHistory Load();

		void Save(SerializablePerformanceBotHistory history);
	}
}
