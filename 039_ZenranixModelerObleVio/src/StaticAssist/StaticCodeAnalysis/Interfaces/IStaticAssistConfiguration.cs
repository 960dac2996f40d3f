/*
 * Declares a changeable store of static-assist settings: suppressions, disabled best-practice
 * codes and recommendations marked as read, each with add and remove calls.
 */
using Zenranix.Common;
using System.Collections.Generic;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces
{
    public interface IStaticAssistConfiguration
    {
        void AddSuppression(StaticAssistSuppression suppression);
        void RemoveSuppression(StaticAssistSuppression suppression);
        /// <summary>
        /// Takes a whole sequence, marked NotNull, while the two calls below take one code each.
        /// </summary>
        void SetDisabledBestPractices([NotNull] IEnumerable<string> bestPractices);
        void AddDisabledBestPractices(string bestPractice);
        void RemoveDisabledBestPractices(string bestPractice);
        IEnumerable<StaticAssistSuppression> Suppressions();
        IEnumerable<string> DisabledBestPractices { get; }
        IEnumerable<StaticAssistReadRecommendation> ReadRecommendations { get; }
        void AddReadRecommendation(StaticAssistReadRecommendation recommendation);
        void RemoveReadRecommendation(StaticAssistReadRecommendation recommendation);
    }
}
