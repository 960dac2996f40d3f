/*
 * Declares the contracts around persisted Static Assist settings. They cover a checker that
 * decides whether a recommendation or a best-practice code is suppressed, a controller that loads
 * and edits suppressions and disabled best practices, the configuration object that controller
 * exposes, a factory for checkers and a save operation. The checker and the filter controller each
 * have their own LoadSettings, and the filter controller's version takes a user-settings manager
 * as well as the project.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ProjectUserSettings;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis
{
    using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;

    public interface IPerformanceBotSuppressionChecker
    {
        bool IsSuppressed(PerformanceBotRecommendation problem);
        void LoadSettings(IProject project);
        /// <summary>
        /// Takes a recommendation and returns one, so an implementation can hand back a new
        /// instance, for example one assembled with the recommendation builder, instead of changing
        /// the instance passed in.
        /// </summary>
        PerformanceBotRecommendation FilterLocations(PerformanceBotRecommendation p);
        bool IsBestPracticeSuppressed(string code);
    }
}

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces
{
    public interface ICodeDescriptionsHolder
    {
        IReadOnlyDictionary<string, string> CodeDescriptions { get; }
    }

    public interface IFilterPersistenceController
    {
        /// <summary>
        /// Loads the filtered locations for the static analysis tree into the filtered locations
        /// </summary>
        void LoadSettings(
            IProjectUserSettingsManager projectUserSettingsManager, IProject project);
        
        void AddSuppression([NotNull] StaticAssistSuppression suppression);

        void RemoveSuppression([NotNull] StaticAssistSuppression suppression);

        void AddDisabledBestPractices(string disabledBestPractice);

        void RemoveDisabledBestPractices(string disabledBestPractice);

        IPerformanceBotConfiguration PerformanceBotConfiguration();
    }

    public interface IPerformanceBotConfiguration
    {
        IEnumerable<StaticAssistSuppression> Suppressions();
        IEnumerable<string> DisabledBestPractices { get; }
        IEnumerable<StaticAssistReadRecommendation> ReadRecommendations { get; }
        IEnumerable<StaticAssistReadRecommendation> SuppressedRecommendations { get; }
        void AddReadRecommendation(StaticAssistReadRecommendation recommendation);
        void RemoveReadRecommendation(StaticAssistReadRecommendation recommendation);
        /// <summary>
        /// Suppressed recommendations and read recommendations are kept as separate collections,
        /// and each has its own add and remove pair.
        /// </summary>
        void SuppressRecommendation(StaticAssistReadRecommendation recommendation);
        void UnsuppressRecommendation(StaticAssistReadRecommendation recommendation);
    }

    public interface IPerformanceBotSuppressionCheckerFactory
    {
        IPerformanceBotSuppressionChecker Create();
    }

    public interface IPersistenceController
    {
        void SaveSettings();
    }    
}
