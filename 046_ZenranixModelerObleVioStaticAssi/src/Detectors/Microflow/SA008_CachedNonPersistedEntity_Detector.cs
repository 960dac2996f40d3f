/*
 * Reports non-persistable entities that are associated with the system session or the system user,
 * because such associations cause them to be cached. For every non-persistable entity in modules
 * of the Module category, it collects the distinct association kinds and turns each kind other
 * than Other into one problem located at the entity.
 */
using JetBrains.Annotations;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Utils;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow
{
  [Service]
  public class SA008CachedNonPersistedEntityDetector : IStaticCodeAnalysisDetector
  {
    public string Code
    {
      get
      {
        return "SA008";
      }
    }

    public string CodeDescription
    {
      get
      {
        return "Cached non persistable entity";
      }
    }

    public IEnumerable<StaticCodeAnalysisProblem> DetectProblems(StaticCodeAnalysisContext context)
    {
      return (
          from m in context.Project.GetModules(ModuleCategory.Module)
          from e in m.DomainModel.Entities.Where(e => !e.Persistable)
          from p in CreateEntityProblemsFor(e)
          where p.AssociatedWith != AssociatedWithKind.Other
          select CreateAssistProblemFrom(p.Entity, p.AssociatedWith)
        );
    }

    [NotNull]
    private StaticCodeAnalysisProblem CreateAssistProblemFrom(IEntity entity, AssociatedWithKind associatedWith)
    {
      // The description depends on the kind; an unhandled kind would throw at this point, during
      // enumeration.
      string associatedWithDescription = GetAssociatedWithDescription(associatedWith);
      string problemDescription = $"Non persistable entity '{entity.Name}' is associated with {associatedWithDescription}, causing it to be cached.";
      string recommendationForL2 =
        $"Consider making the entity '{entity.Name}' persistable or removing the association to improve performance.";

      var problem = new StaticCodeAnalysisProblem(
        Code,
        problemDescription,
        problemDescription,
        recommendationForL2
      );
      problem.At(entity);
      problem.WithDocument(ConvertDocCategoryToUrl.AssistGeneral);
      return problem;
    }

    private IEnumerable<AssociatedWithKind> GetAssociatedWithKindsOf([NotNull] IEntity entity)
    {
      // Kinds are taken from DomainModelUtils and then deduplicated after Other is dropped. For
      // example, two associations to System.User plus one to System.Session give the set
      // {SystemUser, SystemSession}, which yields two problems.
      var detectedKinds = DomainModelUtils
        .GetAssociationsWithKindsOf(entity)
        .Select(p => p.Item2)
        .Where(k => k != AssociatedWithKind.Other)
        .ToSet()
        ;
      
      // An empty set is replaced by a single Other, which DetectProblems then discards.
      return detectedKinds.Count == 0
        ? new [] { AssociatedWithKind.Other }
        : detectedKinds;
    }

    private IEnumerable<CachedNonPersistedEntityProblem> CreateEntityProblemsFor([NotNull] IEntity entity)
    {
      return from kind in GetAssociatedWithKindsOf(entity)
             select new CachedNonPersistedEntityProblem(entity, kind);
    }

    private string GetAssociatedWithDescription(AssociatedWithKind associatedWithKind)
    {
      switch (associatedWithKind)
      {
        case AssociatedWithKind.SystemSession:
          return "System.Session";
        case AssociatedWithKind.SystemUser:
          return "System.User";
        default:
          // Only SystemSession and SystemUser have descriptions, so any other kind that reaches
          // this method throws InvalidOperationException.
          throw new InvalidOperationException($"Unhandled AssociatedWithKind {associatedWithKind}");
      }
    }
  }

  /// <summary>
  /// Pairs an entity with one association kind, so a single entity can produce one problem per
  /// kind.
  /// </summary>
  internal class CachedNonPersistedEntityProblem
  {
    public CachedNonPersistedEntityProblem(IEntity entity, AssociatedWithKind associatedWith)
    {
      Entity = entity;
      AssociatedWith = associatedWith;
    }

    public AssociatedWithKind AssociatedWith { get; }

    public IEntity Entity { get; }
  }
}
