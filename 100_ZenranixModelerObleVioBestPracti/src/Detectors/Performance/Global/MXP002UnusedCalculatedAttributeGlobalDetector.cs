/*
 * Finds calculated attributes that nothing in the app uses and turns each into an MXP002
 * recommendation with a shared fixer. It first gathers every included Java action in all modules.
 * If any action has an entity-type parameter, a typed parameter or a parameterized entity return,
 * it reports nothing. Otherwise it takes the unused calculated attributes from the domain model
 * helper, groups them by owning entity, and drops every entity that some Java action takes or
 * returns. Cancellation is checked between these stages and yields an empty result.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Fixers.Performance.Global;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Analytics;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Fixers;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.Global
{
    [Service]
    internal class MXP002UnusedCalculatedAttributeGlobalDetector : SingleBestPracticeDetectorBase
    {
        private const string MXP002 = "MXP002";
        private static string ShortDescription(string attributeName) => "Unused calculated attribute '" + attributeName + "'";
        private static string L2Identified(string attributeName) => "MXP002: Calculated attribute '" + attributeName + "' is not used anywhere in the app.";
        private static string L2PotentialImpact => "This may affect the time taken to retrieve and change object activities in microflows.";
        private static string L2HowToFix(string attributeName) => "Consider deleting the attribute '" + attributeName + "' from the domain model.";

        protected override BestPractice BestPractice { get; } = new BestPractice(
            BestPracticeCategory.Performance,
            MXP002,
            "Unused Calculated Attribute",
            BestPracticeBotDocCategoryToUrl.Mxp002,
            BestPracticeBotCodeGroup.DomainModel);

        /// <summary>
        /// One static fixer instance is attached to every recommendation this detector builds.
        /// </summary>
        private static readonly IBestPracticeBotFixer fixer = new MXP002UnusedCalculatedAttributeFixer();

        /// <summary>
        /// Steps run in order: collect Java actions, apply the global gate, then build
        /// per-attribute recommendations; a cancelled inspection stops early with an empty
        /// sequence.
        /// </summary>
        protected override IEnumerable<BestPracticeBotRecommendation> DetectRecommendations(BestPracticeBotContext context)
        {
            var allJavaActions = AllJavaActions(context.ModuleProvider);
            if (context.Progress.IsInspectionCancelled)
            {
                return Enumerable.Empty<BestPracticeBotRecommendation>();
            }

            // Materialized once because the gate and every later per-entity check enumerate the
            // actions again; without it each pass would re-query all module documents.
            var allJavaActionsList = allJavaActions.ToList();
            // A single matching Java action anywhere in the app suppresses all MXP002
            // recommendations, not just those for one entity.
            if (AnyJavaActionsWithAnyEntityOrTypedParameter(allJavaActionsList, context))
            {
                return Enumerable.Empty<BestPracticeBotRecommendation>();
            }

            if (context.Progress.IsInspectionCancelled)
            {
                return Enumerable.Empty<BestPracticeBotRecommendation>();
            }

            return UnusedCalculatedAttributesIn(context, allJavaActionsList);
        }

        /// <summary>
        /// Cancellation also returns true, so the caller treats it the same as a blocking action
        /// and returns nothing.
        /// </summary>
        private static bool AnyJavaActionsWithAnyEntityOrTypedParameter(IEnumerable<JavaAction> allJavaActions, BestPracticeBotContext context)
        {
            foreach (var javaAction in allJavaActions)
            {
                if (context.Progress.IsInspectionCancelled)
                {
                    return true;
                }

                // The first action that meets any one of the three conditions ends the scan.
                if (HasAnyEntityParameter(javaAction) || HasTypedParameter(javaAction) || HasTypedReturn(javaAction))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool HasAnyEntityParameter(JavaAction javaAction)
        {
            return javaAction.Parameters.Any(p => p.Type is EntityTypeParameterType);
        }

        private static bool HasTypedParameter(JavaAction javaAction)
        {
            // Only basic parameter types that carry a type parameter count; plain basic types such
            // as strings do not.
            return javaAction.Parameters.Any(p => p.Type is BasicParameterType t && t.GetTypeParameter() != null);
        }

        private static bool HasTypedReturn(JavaAction javaAction)
        {
            // Only the return type is checked here; entity-typed return values are handled per
            // entity later.
            return javaAction.ReturnType is ParameterizedEntityType;
        }

        private IEnumerable<BestPracticeBotRecommendation> UnusedCalculatedAttributesIn(BestPracticeBotContext context, IEnumerable<JavaAction> allJavaActions)
        {
            // The helper returns both the ids of unused calculated attributes and the attribute
            // objects, which are joined below.
            var result = DomainModelUtils.FindCalculatedAttributes(context);
            return CreateRecommendationsForUnusedCalculatedAttributes(result.UnusedCalculatedAttrIds, result.CalculatedAttrs, allJavaActions);
        }

        private IEnumerable<BestPracticeBotRecommendation> CreateRecommendationsForUnusedCalculatedAttributes(
            IEnumerable<AttributeIdentifier> unusedCalculatedAttrIds,
            IEnumerable<IAttr> calculatedAttrs,
            IEnumerable<JavaAction> allJavaActions)
        {
            // Each unused id must match exactly one calculated attribute, because Single throws on
            // zero or several matches.
            return unusedCalculatedAttrIds
                .Select(unused => calculatedAttrs.Single(a => a.Identifier == unused))
                .GroupBy(a => a.Container)
                .Where(g => !IsAnyJavaActionUsingEntity(g.Key, allJavaActions))
                .SelectMany(CreateRecommendationFor);
        }

        private IEnumerable<BestPracticeBotRecommendation> CreateRecommendationFor(IEnumerable<IAttr> attributes)
        {
            return attributes.Select(CreateRecommendationFor);
        }

        private BestPracticeBotRecommendation CreateRecommendationFor(IAttr attribute)
        {
            // The full name is used in all three message texts.
            var name = attribute.FullName;

            return BestPracticeBotRecommendation.CreateBuilder()
                .WithBestPractice(BestPractice)
                .WithShortDescriptionForL1(ShortDescription(name))
                .WithL2Identified(L2Identified(name))
                .WithL2HowToFix(L2HowToFix(name))
                .WithL2PotentialImpact(L2PotentialImpact)
                .WithCauseLocation(RecommendationAnalyticsCauseLocation.ForAttribute(attribute))
                .WithFixer(fixer)
                .Build();
        }

        private static bool IsAnyJavaActionUsingEntity(IEntity entity, IEnumerable<JavaAction> allJavaActions)
        {
            var javaActionUsingEntity = FindJavaActionsUsingEntity(entity, allJavaActions);
            return javaActionUsingEntity.Any();
        }

        private static IEnumerable<JavaAction> FindJavaActionsUsingEntity(IEntity entity, IEnumerable<JavaAction> allJavaActions)
        {
            var usingEntity = allJavaActions.Where(j => IsUsingEntity(entity, j));
            return usingEntity;
        }

        private static IEnumerable<JavaAction> AllJavaActions(IBestPracticeBotModuleProvider moduleProvider)
        {
            // includeExcluded is false, so documents excluded from the project are left out;
            // recursive takes in documents in subfolders.
            var allJavaActionsAsDocuments = moduleProvider.GetModules()
                .SelectMany(m => m.GetDocuments(recursive: true, includeExcluded: false)
                .Where(d => d is JavaAction));
            // The type test above means this cast never yields null.
            return allJavaActionsAsDocuments.Select(d => d as JavaAction);
        }

        private static bool IsUsingEntity(IEntity entity, JavaAction javaAction)
        {
            return
                javaAction.Parameters.Any(p => IsUsingEntity(entity, p.Type.GetMxType()))
                || IsReturningEntity(entity, javaAction);
        }

        private static bool IsUsingEntity(IEntity entity, MxType type)
        {
            var dataType = type.ToDataType();
            // Matches both a single object and a list of the entity by comparing entity ids. A
            // list of Customer matches Customer; a plain integer does not.
            return dataType.IsObjectOrList && dataType.EntityId == entity.Identifier;
        }

        private static bool IsReturningEntity(IEntity entity, JavaAction javaAction)
        {
            return IsUsingEntity(entity, javaAction.ReturnType);
        }
    }
}
