/*
 * Tracks which best-practice recommendations the user has suppressed or disabled for the open
 * project, and keeps them in that project's PerformanceBotConfiguration user-settings part. The
 * configuration is read in the constructor if a project is already open, replaced on ProjectOpened
 * and set to null on ProjectClosed. While it is null, every mutation does nothing and every query
 * returns false or an empty collection. A recommendation is looked up by the entity the location
 * object factory builds from it, made of its code and its resolved document locations. Changes
 * that alter what should be visible raise SuppressionsChanged, which recommendation filters listen
 * to.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Persistence;
using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces;
using Zenranix.Modeler.ObleVio.PerformanceBot.Serialization.Configuration;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.Utility;
using PerformanceBotSuppression = Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.StaticAssistSuppression;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot;

[Service]
public class BestPracticeSuppressionController : IBestPracticeSuppressionController
{
    private readonly IProjectUserSettingsManager projectUserSettingsManager;
    private readonly IRecommendationLocationObjectFactory locationObjectFactory;
    /// <summary>
    /// Null while no project is open; each public member checks it before touching it.
    /// </summary>
    private PerformanceBotConfiguration? configuration;

    public event Action? SuppressionsChanged;

    public BestPracticeSuppressionController(IProjectUserSettingsManager projectUserSettingsManager, IRecommendationLocationObjectFactory locationObjectFactory, IProjectManager projectManager)
    {
        this.projectUserSettingsManager = projectUserSettingsManager;
        this.locationObjectFactory = locationObjectFactory;

        projectManager.ProjectOpened += OnProjectOpened;
        projectManager.ProjectClosed += OnProjectClosed;

        // Covers the service being created after a project was already opened, when no
        // ProjectOpened event will arrive for it.
        configuration = projectManager.Project != null ? projectUserSettingsManager.GetPart<PerformanceBotConfiguration>(projectManager.Project) : null;
    }

    private void OnProjectClosed(IProject project, bool exiting)
    {
        // Queries read as empty after this, but no SuppressionsChanged is raised on close.
        configuration = null;
    }

    private void OnProjectOpened(IProject project, bool isNew)
    {
        configuration = projectUserSettingsManager.GetPart<PerformanceBotConfiguration>(project);
        // The newly opened project's settings can hold entirely different suppressions, so
        // listeners are told to re-evaluate.
        RaiseSuppressionsChanged();
    }

    private void RaiseSuppressionsChanged()
    {
        SuppressionsChanged?.Invoke();
    }

    public void AddSuppression(BestPracticeBotRecommendation recommendation)
    {
        // Adding an already suppressed recommendation returns early without raising the event, so
        // the same entity is not suppressed twice.
        if (configuration == null || IsSuppressed(recommendation))
        {
            return;
        }

        configuration.SuppressRecommendation(locationObjectFactory.BuildRecommendationEntity(recommendation));
        RaiseSuppressionsChanged();
    }

    public void RemoveSuppression(BestPracticeBotRecommendation recommendation)
    {
        // Removing a recommendation that is not suppressed is likewise a silent no-op.
        if (configuration == null || !IsSuppressed(recommendation))
        {
            return;
        }

        configuration.UnsuppressRecommendation(locationObjectFactory.BuildRecommendationEntity(recommendation));
        RaiseSuppressionsChanged();
    }

    public void RemoveObsoleteSuppressions(IReadOnlyCollection<BestPracticeBotRecommendation> existingRecommendations)
    {
        if (configuration == null)
        {
            return;
        }

        // Any stored suppression that no current recommendation builds to is dropped. For example,
        // stored {A, B} and current {B, C} leaves only B. No event is raised.
        var allSuppressedRecommendations = existingRecommendations.Select(locationObjectFactory.BuildRecommendationEntity).ToSet();
        // ToArray takes a snapshot of the difference first, because UnsuppressRecommendation
        // changes the collection the loop would otherwise be enumerating.
        foreach (var suppression in configuration.SuppressedRecommendations.Except(allSuppressedRecommendations).ToArray())
        {
            configuration.UnsuppressRecommendation(suppression);
        }
    }

    public void UpdateConfiguration(IEnumerable<PerformanceBotSuppression> documentSuppressions, IEnumerable<string> disabledCodes)
    {
        if (configuration == null)
        {
            return;
        }

        // Both lists are handed over whole to the configuration, and one event covers both
        // changes.
        configuration.SetSuppressions(documentSuppressions);
        configuration.SetDisabledBestPractices(disabledCodes);
        RaiseSuppressionsChanged();
    }

    /// <summary>
    /// A copy is returned, so callers do not see later changes to the configuration through it.
    /// </summary>
    public IReadOnlyCollection<PerformanceBotSuppression> Suppressions => configuration?.Suppressions().ToImmutableArray() ?? ImmutableArray<PerformanceBotSuppression>.Empty;

    public IReadOnlyCollection<string> DisabledBestPractices => configuration?.DisabledBestPractices.ToImmutableArray() ?? ImmutableArray<string>.Empty;

    public bool IsDisabled(string code)
    {
        return configuration != null && configuration.DisabledBestPractices.Contains(code);
    }

    public bool IsDisabled(ILocation location)
    {
        // Location-level check: true when any stored document or module suppression matches the
        // location, using MatchesLocation.
        return configuration != null && configuration.Suppressions().Any(s => s.MatchesLocation(location));
    }

    public bool IsDisabled(BestPracticeBotRecommendation recommendation)
    {
        // The Any() guard is needed because All on an empty sequence is true. A recommendation
        // with no locations and an enabled code is therefore not disabled.
        return IsDisabled(recommendation.Code) || recommendation.NonFilteredLocations.Any() && recommendation.NonFilteredLocations.All(IsDisabled);
    }

    public bool IsSuppressed(BestPracticeBotRecommendation recommendation)
    {
        // A fresh entity is built on every call, so the result depends on how built entities
        // compare with the stored ones.
        return configuration != null && configuration.SuppressedRecommendations.Contains(locationObjectFactory.BuildRecommendationEntity(recommendation));
    }
}
