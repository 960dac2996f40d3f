/*
 * Finds calculated attributes that nothing in the app uses and reports each one as a performance
 * recommendation carrying a shared fixer. It first gathers every Java action in the user modules.
 * If any of them takes an entity parameter or a typed parameter, or returns a parameterized
 * entity, the whole check yields nothing. Otherwise it takes the unused calculated attributes
 * found by DomainModelUtils and groups them by owning entity. It drops every entity that some Java
 * action takes or returns as an object or list, then builds one recommendation for each remaining
 * attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.ObleVio.PerformanceBot.Detectors.Utils;
using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces;
using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces.Analytics;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Utils;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Fixers.Global;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Util;
using Zenranix.Modeler.JavaActions;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Global
{
    [Service]
    internal class MXP002UnusedCalculatedAttributeGlobalDetector : IStaticCodeAnalysisDetector
    {
        /// <summary>
        /// The rule code is reused as the Code property and as the prefix of the L2 identified
        /// text.
        /// </summary>
        private const string MXP002 = "MXP002";

        public string Code { get { return MXP002; } }

        public string CodeDescription { get { return "Unused Calculated Attribute"; } }

        public string DocumentationUrl { get { return PerformanceBotDocCategoryToUrl.Mxp002; } }

        public PerformanceBotCodeGroup CodeGroup { get { return PerformanceBotCodeGroup.DomainModel; } }

        /// <summary>
        /// The L1 short text and the L2 identified and how-to-fix texts are built from the
        /// attribute's full name. The impact text is fixed.
        /// </summary>
        private static string ShortDescription(string attributeName)
        {
            return "Unused calculated attribute '" + attributeName + "'";
        }

        private static string L2Identified(string attributeName)
        {
            return MXP002 + ": Calculated attribute '" + attributeName + "' is not used anywhere in the app.";
        }

        private static string L2PotentialImpact
        {
            get
            {
                return "This may affect the time taken to retrieve and change object activities in microflows.";
            }
        }

        private static string L2HowToFix(string attributeName)
        {
            return "Consider deleting the attribute '" + attributeName + "' from the domain model.";
        }

        /// <summary>
        /// A single static fixer instance, shared by every recommendation this detector creates.
        /// </summary>
        private static readonly IStaticCodeAnalysisFixer fixer = new MXP002UnusedCalculatedAttributeFixer();

        public IEnumerable<PerformanceBotRecommendation> DetectProblems(StaticCodeAnalysisContext context)
        {
            // Materialised once because it is read both by the guard below and by the per-entity
            // usage filter later.
            List<JavaAction> allJavaActions = AllJavaActions(context.Project).ToList();
            // An all-or-nothing guard: one matching Java action anywhere in the user modules
            // suppresses every MXP002 result, not only those for related entities.
            if (AnyJavaActionsWithAnyEntityOrTypedParameter(allJavaActions))
            {
                return Enumerable.Empty<PerformanceBotRecommendation>();
            }

            return UnusedCalculatedAttributesIn(context, allJavaActions);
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
            // The cast runs only after the is check succeeds. A basic parameter counts as typed
            // when GetTypeParameter returns non-null.
            return javaAction.Parameters.Any(p => p.Type is BasicParameterType && ((BasicParameterType)p.Type).GetTypeParameter() != null);
        }

        private static bool HasTypedReturn(JavaAction javaAction)
        {
            return javaAction.ReturnType is ParameterizedEntityType;
        }

        private IEnumerable<PerformanceBotRecommendation> UnusedCalculatedAttributesIn(StaticCodeAnalysisContext context, IEnumerable<JavaAction> allJavaActions)
        {
            // Supplies the ids of unused calculated attributes and the full set of calculated
            // attributes, which are matched back together below.
            var calculatedAttributeResult = DomainModelUtils.FindCalculatedAttributes(context);
            return CreateProblemsForUnusedCalculatedAttributes(
                    calculatedAttributeResult.UnusedCalculatedAttrIds, calculatedAttributeResult.CalculatedAttrs,
                    allJavaActions);
        }

        private IEnumerable<PerformanceBotRecommendation> CreateProblemsForUnusedCalculatedAttributes(
            IEnumerable<AttributeIdentifier> unusedCalculatedAttrIds, IEnumerable<IAttr> calculatedAttrs,
            IEnumerable<JavaAction> allJavaActions)
        {
            // Single throws if an unused id matches no calculated attribute or more than one, so
            // the two collections from DomainModelUtils must agree. Each id is found by scanning
            // calculatedAttrs.
            IEnumerable<IAttr> unusedAttributes = unusedCalculatedAttrIds.Select(unused => calculatedAttrs.Single(a => a.Identifier == unused));

            // The query is lazy, so lookups and any Single exception happen only when the caller
            // enumerates the results. Example: unused A.x, A.y and B.z form groups A and B, and if
            // a Java action takes a list of B, only A.x and A.y are reported.
            return unusedAttributes
                .GroupBy(attribute => attribute.Container)
                .Where(g => !IsAnyJavaActionUsingEntity(g.Key, allJavaActions))
                .SelectMany(g => CreateProblemFor(g));
        }

        /// <summary>
        /// Handles one entity group; the method group passed to Select resolves to the
        /// single-attribute overload.
        /// </summary>
        private IEnumerable<PerformanceBotRecommendation> CreateProblemFor(IEnumerable<IAttr> attributes)
        {
            return attributes.Select(CreateProblemFor);
        }

        private PerformanceBotRecommendation CreateProblemFor(IAttr attribute)
        {
            // The full name is used in every text field of the recommendation.
            string attributeName = attribute.FullName;

            // The cause location points at the attribute itself. Code and DocumentationUrl come
            // from this detector's own properties.
            return PerformanceBotRecommendation.CreateBuilder()
                .WithCode(Code)
                .WithShortDescriptionForL1(ShortDescription(attributeName))
                .WithL2Identified(L2Identified(attributeName))
                .WithL2HowToFix(L2HowToFix(attributeName))
                .WithL2PotentialImpact(L2PotentialImpact)
                .WithCauseLocation(RecommendationAnalyticsCauseLocation.ForAttribute(attribute))
                .WithDocumentationUrl(DocumentationUrl)
                .WithFixer(fixer).Build();
        }

        private static bool IsAnyJavaActionUsingEntity(IEntity entity, IEnumerable<JavaAction> allJavaActions)
        {
            return FindJavaActionsUsingEntity(entity, allJavaActions).Any();
        }

        private static IEnumerable<JavaAction> FindJavaActionsUsingEntity(IEntity entity, IEnumerable<JavaAction> allJavaActions)
        {
            return allJavaActions.Where(j => IsUsingEntity(entity, j));
        }

        /// <summary>
        /// Searches only modules in the User category. Documents are filtered by runtime type
        /// first, so the as cast does not yield null here.
        /// </summary>
        private static IEnumerable<JavaAction> AllJavaActions(IProject project)
        {
            return project.GetModules(ModuleCategory.User).
                SelectMany(m => m.GetDocuments(true, false).Where(d => d is JavaAction)).
                Select(d => d as JavaAction);
        }

        private static bool IsUsingEntity(IEntity entity, JavaAction javaAction)
        {
            // An entity counts as used when any parameter type or the return type resolves to an
            // object or a list of it. Example: a parameter typed as a list of Order uses Order.
            return javaAction.Parameters.Any(p => IsUsingEntity(entity, p.Type.GetMxType())) || IsReturningEntity(entity, javaAction);
        }

        private static bool IsUsingEntity(IEntity entity, MxType type)
        {
            DataType dataType = type.ToDataType();
            // Types that are neither object nor list are ruled out first, and only then is the
            // entity identifier compared.
            return dataType.IsObjectOrList && (dataType.EntityId == entity.Identifier);
        }

        /// <summary>
        /// Reuses the MxType overload, so return types follow the same object-or-list rule as
        /// parameters.
        /// </summary>
        private static bool IsReturningEntity(IEntity entity, JavaAction javaAction)
        {
            return IsUsingEntity(entity, javaAction.ReturnType);
        }
    }
}
