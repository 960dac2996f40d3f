/*
 * Reports SA002 problems for calculated attributes that the domain-model utilities mark as unused.
 * DetectProblems first collects the Java actions of user modules. If any of them takes an
 * entity-type parameter, has a basic parameter with a type parameter, or returns a parameterized
 * entity type, the detector reports nothing. Otherwise the unused attributes are grouped by their
 * containing entity, and a whole group is skipped when any Java action takes or returns that
 * entity as an object or list. Each remaining attribute becomes one problem carrying the shared
 * fixer.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Global
{
    using System.Collections.Generic;
    using System.Linq;
    using Zenranix.Modeler.CodeActions;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.DomainModels;
    using Zenranix.Modeler.JavaActions;
    using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Utils;
    using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Fixers.Global;
    using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
    using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Utility;

    [Service]
    class SA002UnusedCalculatedAttributeGlobalDetector : IStaticCodeAnalysisDetector
    {
        /// <summary>
        /// A single static fixer instance is attached to every problem this detector creates.
        /// </summary>
        private static readonly IStaticCodeAnalysisFixer fixer = new SA002UnusedCalculatedAttributeFixer();

        public string Code => "SA002";

        public string CodeDescription => "Unused Calculated Attribute";

        private static string ShortDescription(string attributeName)
        {
            return $"Unused calculated attribute '{attributeName}'";
        }

        private static string Description(string attributeName)
        {
            return $"An unused calculated attribute '{attributeName}' may impact performance.";
        }

        private static string Recommendation(string attributeName)
        {
            return $"Consider deleting the attribute '{attributeName}' from the domain model.";
        }

        public IEnumerable<StaticCodeAnalysisProblem> DetectProblems(StaticCodeAnalysisContext context)
        {
            // Materialized once because the list is scanned by the early check and again for each
            // entity group.
            var all = AllJavaActions(context.Project).ToList();

            // One such Java action anywhere in the user modules suppresses every SA002 problem,
            // and an empty sequence is returned.
            if (AnyJavaActionsWithAnyEntityOrTypedParameter(all))
            {
                return Enumerable.Empty<StaticCodeAnalysisProblem>();
            }

            return UnusedCalculatedAttributesIn(context, all);
        }

        private static bool AnyJavaActionsWithAnyEntityOrTypedParameter(IEnumerable<JavaAction> allJavaActions)
        {
            return allJavaActions.Any(j => HasAnyEntityParameter(j) || HasTypedParameter(j) || HasTypedReturn(j));
        }

        private static bool HasAnyEntityParameter(JavaAction javaAction)
        {
            return javaAction.Parameters.Any(p => p.Type is EntityTypeParameterType);
        }

        private static bool HasTypedParameter(JavaAction javaAction)
        {
            // Only basic parameter types that carry a type parameter count as typed here.
            return javaAction.Parameters.Any(p => p.Type is BasicParameterType a && a.GetTypeParameter() != null);
        }

        private static bool HasTypedReturn(JavaAction javaAction)
        {
            return javaAction.ReturnType is ParameterizedEntityType;
        }

        private IEnumerable<StaticCodeAnalysisProblem> UnusedCalculatedAttributesIn(StaticCodeAnalysisContext context,
                                                                                    IEnumerable<JavaAction> allJavaActions)
        {
            var attrsAndIds = DomainModelUtils.FindCalculatedAttributes(context);

            return CreateProblemsForUnusedCalculatedAttributes(attrsAndIds.UnusedCalculatedAttrIds,
                attrsAndIds.CalculatedAttrs, allJavaActions);
        }

        private IEnumerable<StaticCodeAnalysisProblem> CreateProblemsForUnusedCalculatedAttributes(IEnumerable<AttributeIdentifier> unusedCalculatedAttrIds,
                                                                                                   IEnumerable<IAttr> calculatedAttrs,
                                                                                                   IEnumerable<JavaAction> allJavaActions)
        {
            // Single maps each unused id back to its attribute and throws if zero or several
            // calculated attributes share that id; both ids are cast to Identifier before
            // comparing. Grouping by Container lets the Java-action check run once per entity. For
            // example, if attributes A and B of entity Order are both unused and a Java action
            // returns a list of Order, the Order group is dropped and neither yields a problem.
            return unusedCalculatedAttrIds.Select(unused => calculatedAttrs.Single(a => (Identifier)a.Identifier == (Identifier)unused))
                                          .GroupBy(a => a.Container)
                                          .Where(g => !IsAnyJavaActionUsingEntity(g.Key, allJavaActions))
                                          .SelectMany(g => CreateProblemFor(g.AsEnumerable()));
        }

        private IEnumerable<StaticCodeAnalysisProblem> CreateProblemFor(IEnumerable<IAttr> attributes)
        {
            return attributes.Select(CreateProblemFor);
        }

        private StaticCodeAnalysisProblem CreateProblemFor(IAttr attribute)
        {
            // The attribute's full name feeds the short description, the description and the
            // recommendation alike.
            var fullName = attribute.FullName;
            return
                new StaticCodeAnalysisProblem(Code, ShortDescription(fullName), Description(fullName),
                        Recommendation(fullName))
                    .At(attribute)
                    .WithDocument(ConvertDocCategoryToUrl.AssistGeneral)
                    .WithFixer(fixer);
        }

        private static bool IsAnyJavaActionUsingEntity(IEntity entity, IEnumerable<JavaAction> allJavaActions)
        {
            return FindJavaActionsUsingEntity(entity, allJavaActions).Any();
        }

        private static IEnumerable<JavaAction> FindJavaActionsUsingEntity(IEntity entity, IEnumerable<JavaAction> allJavaActions)
        {
            return allJavaActions.Where(j => IsUsingEntity(entity, j));
        }

        private static IEnumerable<JavaAction> AllJavaActions(IProject project)
        {
            // Only user-category modules are scanned. Documents are filtered to JavaAction before
            // the as-cast, so the cast never yields null.
            return project.GetModules(ModuleCategory.User)
                          .SelectMany(m => m.GetDocuments(true, false).Where(d => d is JavaAction))
                          .Select(d => d as JavaAction);
        }

        private static bool IsUsingEntity(IEntity entity, JavaAction javaAction)
        {
            // An action uses the entity when any parameter type, or its return type, resolves to
            // that entity.
            return javaAction.Parameters.Any(p => IsUsingEntity(entity, p.Type.GetMxType())) || IsReturningEntity(entity, javaAction);
        }

        private static bool IsUsingEntity(IEntity entity, MxType type)
        {
            var dataType = type.ToDataType();

            // Only object or list data types carry an entity id to compare, so any other type
            // never counts as using the entity.
            return dataType.IsObjectOrList && (Identifier)dataType.EntityId == (Identifier)entity.Identifier;
        }

        private static bool IsReturningEntity(IEntity entity, JavaAction javaAction)
        {
            return IsUsingEntity(entity, javaAction.ReturnType);
        }
    }
}
