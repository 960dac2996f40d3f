/*
 * Keeps a cached snapshot of the background checker's problems, filtered by the editor severity
 * settings and the open project's suppression rules, and indexed both by document object and by
 * document. A finished check, a change to the error view settings, a change to the suppression
 * rules, or a project opening or closing replaces the cached Lazy, so the next reader rebuilds it.
 * Each replacement then raises ActiveProblemsChanged asynchronously on the GUI thread.
 * GoToProblemsFor only forwards an object to ShowProblemsRequested listeners.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.Suppressions;
using SuppressionRules = Zenranix.Modeler.Suppressions.SuppressionRules;
using SuppressionChecker = Zenranix.Modeler.Suppressions.SuppressionChecker;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Common
{
  [Service]
  public class ActiveProblemsManager : IActiveProblemsManager
  {
    private readonly IBackgroundChecker backgroundChecker;
    private readonly IProjectManager projectManager;
    private readonly IProjectUserSettingsManager projectUserSettingsManager;
    private readonly IGuiThreadExecutor guiThreadExecutor;
    private readonly ModelerSettings modelerSettings;

    /// <summary>
    /// Two lookups built together by CreateActiveProblems. A problem is added once for each
    /// document location that passes suppression, so it can appear under several objects and
    /// documents.
    /// </summary>
    private class ActiveProblems
    {
      public readonly IReadOnlyDictionary<IDocumentObject, IList<IProblemInfo>> problemsByObject;
      public readonly IReadOnlyDictionary<IDocument, IList<IProblemInfo>> problemsByDocument;

      public ActiveProblems(IReadOnlyDictionary<IDocumentObject, IList<IProblemInfo>> problemsByObject, IReadOnlyDictionary<IDocument, IList<IProblemInfo>> problemsByDocument)
      {
        this.problemsByObject = problemsByObject;
        this.problemsByDocument = problemsByDocument;
      }
    }

    /// <summary>
    /// Not readonly because UpdateActiveProblems swaps in a new, unevaluated Lazy; that swap is how
    /// the cache is invalidated, and nothing is computed until a getter reads Value.
    /// </summary>
    private Lazy<ActiveProblems> activeProblems;

    public ActiveProblemsManager(IBackgroundChecker backgroundChecker, IProjectManager projectManager, IProjectUserSettingsManager projectUserSettingsManager, IModelerSettingsManager modelerSettingsManager, IGuiThreadExecutor guiThreadExecutor)
    {
      this.backgroundChecker = backgroundChecker;
      this.projectManager = projectManager;
      this.projectUserSettingsManager = projectUserSettingsManager;
      this.guiThreadExecutor = guiThreadExecutor;
      this.modelerSettings = modelerSettingsManager.Settings;
      this.activeProblems = new Lazy<ActiveProblems>(CreateActiveProblems);

      this.backgroundChecker.CheckStopped += UpdateActiveProblems;

      this.projectManager.ProjectOpened += (project, _) => this.OnProjectOpened(project);
      this.projectManager.ProjectClosed += (project, _) => this.OnProjectClosed(project);

      this.modelerSettings.ErrorViewSettingsChanged += UpdateActiveProblems;

      // The PMgr.ProjectOpened event is fired before we start listening to it.
      // If at this point a project is already open, call the handler as if it
      // was just opened.
      if (this.projectManager.Project != null)
        this.OnProjectOpened(this.projectManager.Project);
    }

    /// <summary>
    /// Objects with no active problems are absent from the dictionary, so an empty array is
    /// returned instead of throwing.
    /// </summary>
    private IEnumerable<IProblemInfo> GetActiveProblemsFor(IDocumentObject obj)
    {
      var problemsByObject = this.activeProblems.Value.problemsByObject;
      if (!problemsByObject.ContainsKey(obj))
        return new IProblemInfo[0];
      return problemsByObject[obj];
    }

    public IEnumerable<IProblemInfo> GetActiveProblemsForDocument(IDocument document)
    {
      var problemsByDocument = this.activeProblems.Value.problemsByDocument;
      if (!problemsByDocument.ContainsKey(document))
        return new IProblemInfo[0];
      return problemsByDocument[document];
    }
    
    /// <summary>
    /// Counts one severity only; for example, two errors and one warning on the object give 2 for
    /// Error.
    /// </summary>
    public int GetActiveProblemCount(IDocumentObject obj, ProblemSeverity severity)
    {
      return GetActiveProblemsFor(obj).Count(p => p.Severity == severity);
    }

    public event Action ActiveProblemsChanged;

    public void GoToProblemsFor(IDocumentObject obj)
    {
      if (ShowProblemsRequested != null)
      {
        ShowProblemsRequested(obj);
      }
    }

    public event Action<IDocumentObject> ShowProblemsRequested;

    private void OnProjectOpened(IProject project)
    {
      var rules = this.projectUserSettingsManager.GetPart<SuppressionRules>(project);
      // Subscribes to this project's suppression rules so that editing them rebuilds the snapshot;
      // OnProjectClosed removes the same handler from the same project's rules.
      rules.SuppressionRulesChanged += UpdateActiveProblems;

      UpdateActiveProblems();
    }
    private void OnProjectClosed(IProject project)
    {
      var rules = this.projectUserSettingsManager.GetPart<SuppressionRules>(project);
      rules.SuppressionRulesChanged -= UpdateActiveProblems;

      UpdateActiveProblems();
    }

    private void UpdateActiveProblems()
    {
      // Replacing the Lazy discards the old snapshot without building a new one; the rebuild
      // happens on the next read, which may come from a listener of ActiveProblemsChanged.
      this.activeProblems = new Lazy<ActiveProblems>(CreateActiveProblems);

      // Raised through the GUI thread executor so subscribers can touch the UI, and queued after
      // the swap so they read the new snapshot.
      guiThreadExecutor.ExecuteAsync(() =>
      {
        if (ActiveProblemsChanged != null)
          ActiveProblemsChanged();
      });
    }

    private ActiveProblems CreateActiveProblems()
    {
      var problemsByObject = new Dictionary<IDocumentObject, IList<IProblemInfo>>();
      var problemsByDocument = new Dictionary<IDocument, IList<IProblemInfo>>();
      var project = projectManager.Project;

      var allProblems = this.backgroundChecker.Problems?.GetAllProblems();

      // With no open project, or no check result yet, an empty snapshot is returned and every
      // lookup yields no problems.
      if (project == null || allProblems == null)
        return new ActiveProblems(problemsByObject, problemsByDocument);

      // This set is empty when editor highlights are off, which filters out every problem below.
      HashSet<ProblemSeverity> activeSeverities = GetActiveProblemSeverities().ToSet();
      var suppressionChecker = new SuppressionChecker(projectUserSettingsManager.GetPart<SuppressionRules>(project));

      foreach (IProblemInfo problem in allProblems
        .Where(p => activeSeverities.Contains(p.Severity))
        .Where(p => !suppressionChecker.IsSuppressed(p)))
      {
        // Only DocumentLocation entries are indexed. Each surviving location adds the problem to
        // its object's list and its document's list, so a problem with locations in two objects of
        // one document appears twice in that document's list.
        foreach (var location in problem.Locations.OfType<DocumentLocation>().Where(d => !suppressionChecker.IsSuppressedForLocation(problem, d)))
        {
          problemsByObject.GetOrCreate(location.Object, () => new List<IProblemInfo>()).Add(problem);
          problemsByDocument.GetOrCreate(location.Document, () => new List<IProblemInfo>()).Add(problem);
        }
      }


      return new ActiveProblems(problemsByObject, problemsByDocument);
    }

    private IEnumerable<ProblemSeverity> GetActiveProblemSeverities()
    {
      // Master switch: with highlights off, no severity is active, whatever the three per-severity
      // flags say.
      if (!modelerSettings.ShowProblemHighlightsInEditor)
        yield break;

      if (modelerSettings.ShowErrors)
        yield return ProblemSeverity.Error;
      if (modelerSettings.ShowWarnings)
        yield return ProblemSeverity.Warning;
      if (modelerSettings.ShowDeprecations)
        yield return ProblemSeverity.Deprecation;
    }
  }
}
