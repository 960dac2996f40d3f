/*
 * Declares storage for each recommendation's read state: a lookup, a setter taking the new flag, a
 * reload, and removal of obsolete entries.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces
{
    public interface IToReadPersistenceController
    {
        bool IsToRead(PerformanceBotRecommendation problem);

        void MarkAsRead(PerformanceBotRecommendation problem, bool isToRead);

        void LoadSettings();

        void RemoveObsoleteEntries(IEnumerable<PerformanceBotRecommendation> problems);
    }
}
