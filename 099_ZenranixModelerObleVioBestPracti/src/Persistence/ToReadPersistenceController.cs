/*
 * Tracks which best-practice recommendations the user has marked as read, keeping an in-memory set
 * alongside the project's per-user PerformanceBotConfiguration part. Settings are loaded if a
 * project is already open at construction and on each ProjectOpened, and dropped on ProjectClosed.
 * Every lookup or change first turns the recommendation into a read-recommendation entity through
 * the location object factory, so matching follows that entity's equality. Marking and unmarking
 * update both the set and the configuration, and they raise ReadRecommendationsChanged only when
 * something actually changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces;
using Zenranix.Modeler.ObleVio.PerformanceBot.Serialization.Configuration;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.Utility;
using PerformanceBotReadRecommendation = Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.StaticAssistReadRecommendation;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Persistence;

[Service]
internal class ToReadPersistenceController : IToReadPersistenceController
{
    private readonly IProjectUserSettingsManager projectUserSettingsManager;
    private readonly IRecommendationLocationObjectFactory recommendationLocationObjectFactory;
    /// <summary>
    /// Null while no project is loaded; every mutating path checks it and does nothing in that
    /// case.
    /// </summary>
    private PerformanceBotConfiguration? configuration;
    /// <summary>
    /// Lookup copy of configuration.ReadRecommendations; it is replaced on load and emptied on
    /// close.
    /// </summary>
    private HashSet<PerformanceBotReadRecommendation> readRecommendationSet = [];

    public event Action? ReadRecommendationsChanged;

    public ToReadPersistenceController(IProjectUserSettingsManager projectUserSettingsManager,
                                       IProjectManager projectManager,
                                       IRecommendationLocationObjectFactory recommendationLocationObjectFactory) {
        this.projectUserSettingsManager = projectUserSettingsManager;
        this.recommendationLocationObjectFactory = recommendationLocationObjectFactory;

        projectManager.ProjectOpened += OnProjectOpened;
        projectManager.ProjectClosed += OnProjectClosed;

        // Covers a project that was already open before this service subscribed; no change event
        // is raised here.
        if (projectManager.Project is { } project) {
            LoadSettings(project);
        }
    }

    private void OnProjectOpened(IProject project, bool arg2) {
        LoadSettings(project);
        // Raised after the reload so listeners re-query read state for the new project.
        ReadRecommendationsChanged?.Invoke();
    }

    private void LoadSettings(IProject project) {
        configuration = projectUserSettingsManager.GetPart<PerformanceBotConfiguration>(project);
        readRecommendationSet = configuration.ReadRecommendations.ToHashSet();
    }

    private void OnProjectClosed(IProject project, bool arg2) {
        configuration = null;
        // Clearing the set makes IsRead return false for everything until the next project loads.
        readRecommendationSet.Clear();
    }

    /// <summary>
    /// Works without a configuration: the set is then empty, so the result is false.
    /// </summary>
    public bool IsRead(BestPracticeBotRecommendation recommendation) {
        PerformanceBotReadRecommendation cleanRecommendation = recommendationLocationObjectFactory.BuildRecommendationEntity(recommendation);

        return readRecommendationSet.Contains(cleanRecommendation);
    }

    public void MarkAsRead(BestPracticeBotRecommendation recommendation) {
        if (AddReadRecommendation(recommendation)) {
            ReadRecommendationsChanged?.Invoke();
        }
    }

    private bool AddReadRecommendation(BestPracticeBotRecommendation recommendation) {
        if (configuration is null) {
            return false;
        }

        PerformanceBotReadRecommendation cleanRecommendation = recommendationLocationObjectFactory.BuildRecommendationEntity(recommendation);
        // HashSet.Add returns false for an entry already present, so marking twice writes nothing
        // more to the configuration and raises no event.
        if (!readRecommendationSet.Add(cleanRecommendation)) {
            return false;
        }

        configuration.AddReadRecommendation(cleanRecommendation);

        return true;
    }

    public void MarkAsUnread(BestPracticeBotRecommendation recommendation) {
        if (RemoveReadRecommendation(recommendation)) {
            ReadRecommendationsChanged?.Invoke();
        }
    }

    private bool RemoveReadRecommendation(BestPracticeBotRecommendation recommendation) {
        PerformanceBotReadRecommendation cleanRecommendation = recommendationLocationObjectFactory.BuildRecommendationEntity(recommendation);

        return RemoveReadRecommendation(cleanRecommendation);
    }

    private bool RemoveReadRecommendation(PerformanceBotReadRecommendation recommendation) {
        if (configuration is null) {
            return false;
        }

        // Only entries found in the set are removed from the configuration; an unknown entry
        // returns false and changes nothing.
        if (!readRecommendationSet.Remove(recommendation)) {
            return false;
        }

        configuration.RemoveReadRecommendation(recommendation);

        return true;
    }

    public void RemoveObsoleteEntries(IEnumerable<BestPracticeBotRecommendation> recommendations) {
        if (configuration is null) {
            return;
        }

        // Remove recommendations that are no longer present from read recommendations
        HashSet<PerformanceBotReadRecommendation> presentRecommendations = recommendations
                                                                         .Select(recommendationLocationObjectFactory.BuildRecommendationEntity)
                                                                         .ToSet();
        // Compares against the configuration's stored list, not the in-memory set, and copies the
        // result to an array before the loop removes entries through the configuration. These
        // removals raise no ReadRecommendationsChanged event.
        PerformanceBotReadRecommendation[] recommendationsToRemove = configuration.ReadRecommendations.Except(presentRecommendations).ToArray();
        foreach (PerformanceBotReadRecommendation readRecommendation in recommendationsToRemove) {
            RemoveReadRecommendation(readRecommendation);
        }
    }
}
