/*
 * Flags entities that have two fully readable access rules whose XPath constraints are identical
 * except for one predicate, where one predicate is the negation of the other.
 * DetectRecommendations asks GetEntitiesWithNegatingAccessConstraints for the findings. That
 * method pairs every qualifying rule of every entity through GetNegatedConstraints and
 * AreConstraintsNegated, then uses GetAllUsages to gather the microflow retrieves and page data
 * widgets that read each flagged entity. Inspection cancellation is checked while entities are
 * scanned, and an empty result is returned if it was set. Each negating pair becomes one
 * recommendation.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Analytics;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections; // KeyValuePair deconstruction on net48
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
using Zenranix.Modeler.XPathConstraints;

using static Zenranix.Modeler.Utility.Option;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.DomainModel;

[Service]
internal class MXP013NegatingXPathDetector : SingleBestPracticeDetectorBase
{
    /// <summary>
    /// One detected pair of rules. first holds the rule whose differing predicate is the negating
    /// form (!=, not(...) or comparison with false()). second holds the rule with the plain form.
    /// </summary>
    private struct NegatedConstraints
    {
        public (AccessRule, XPathConstraint) first;
        public (AccessRule, XPathConstraint) second;
    }

    private const string CodeValue = "MXP013";

    /// <summary>
    /// Length passed to ToShortString for the constraints quoted in the L2 text. The L1 short
    /// description passes 12 instead.
    /// </summary>
    private const int MAX_L2_XPATH_LENGTH = 20;

    protected override BestPractice BestPractice { get; } = new(BestPracticeCategory.Performance, CodeValue,
        "Avoid using negating XPath constraints", BestPracticeBotDocCategoryToUrl.Mxp013,
        BestPracticeBotCodeGroup.DomainModel);

    /// <summary>
    /// Quotes the plain constraint (second) before the negating one (first).
    /// </summary>
    private static string L2Identified(NegatedConstraints constraints)
    {
        return
            $"{CodeValue}: Avoid using negating XPath constraints " +
            $"'{constraints.second.Item2.ToShortString(MAX_L2_XPATH_LENGTH)}' " +
            $"and '{constraints.first.Item2.ToShortString(MAX_L2_XPATH_LENGTH)}'";
    }

    private static string ShortDescription(IEntity entity, NegatedConstraints constraints)
    {
        return
            $"Entity '{entity.Name}' has negating XPath constraints " +
            $"'{constraints.second.Item2.ToShortString(12)}' " +
            $"and '{constraints.first.Item2.ToShortString(12)}'";
    }

    private static string L2PotentialImpact =>
        "Such XPath constraints may be expensive to execute, depending on the data.";

    private static string L2HowToFix => "Try to avoid negating XPath rules. " +
                                        "Your app may require database tuning if there is a large number of objects.";

    /// <summary>
    /// Returns one tuple per negating pair, so an entity with two pairs yields two entries that
    /// share the same usage list.
    /// </summary>
    private static IEnumerable<(IEntity, NegatedConstraints, List<IDocumentObject>)>
        GetEntitiesWithNegatingAccessConstraints(BestPracticeBotContext context)
    {
        // The Where drops entities once cancellation is seen and also drops entities without
        // pairs. ToList forces the whole scan before the cancellation check below.
        var entitiesAndNegatedConstraints = context.ModuleProvider.GetModules()
            .SelectMany(m => m.DomainModel.Entities.Select(entity => (entity, GetNegatedConstraints(entity))))
            .Where(x => !context.Progress.IsInspectionCancelled && x.Item2.Count > 0).ToList();

        // A cancelled scan may hold only part of the entities, so it is discarded instead of being
        // reported.
        if (context.Progress.IsInspectionCancelled)
        {
            return [];
        }

        var usages = GetAllUsages(context, entitiesAndNegatedConstraints);

        var result = new List<(IEntity, NegatedConstraints, List<IDocumentObject>)>();
        entitiesAndNegatedConstraints.ForEach(en =>
        {
            en.Item2.ForEach(constraints =>
            {
                // Falls back to an empty list for an entity that has no key in the usage map.
                var usagesList = usages.TryGetValue(en.Item1.Identifier, out var usage)
                    ? usage
                    : [];
                result.Add((en.Item1, constraints, usagesList));
            });
        });
        return result;
    }

    /// <summary>
    /// Builds a map from each flagged entity's identifier to the document objects that use it.
    /// Retrieve usages and page usages are merged before grouping.
    /// </summary>
    private static Dictionary<EntityIdentifier, List<IDocumentObject>> GetAllUsages(BestPracticeBotContext context,
        IEnumerable<(IEntity, IList<NegatedConstraints>)> entitiesAndNegatedConstraints)
    {
        var allUsages = context.Usages.GetAllUsages();
        // Keyed by identifier so both usage filters can test membership with ContainsKey.
        var entities = entitiesAndNegatedConstraints.ToDictionary(entityAndConstraints => entityAndConstraints.Item1.Identifier, entityAndConstraints => entityAndConstraints.Item1);
        var entityUsages = GetMicroflowRetrieveActionUsages(entities, allUsages).ToList();
        entityUsages.AddRange(GetPageUsages(entities, allUsages));
        // Both filters only pass EntityIdentifier identifiers, so the cast here yields the same
        // identifier that is used as the key.
        var usages = entityUsages.Select(usage => (usage.Identifier as EntityIdentifier, usage.Origin))
            .GroupBy(tuple => tuple.Item1, tuple => tuple.Origin)
            .ToDictionary(actions => actions.Key, actions => actions.ToList());

        foreach (var (id, entity) in entities)
        {
            // if entity has no usages, no issue will be created for it
            // set corresponding entry to empty list
            var list = usages.ContainsKey(id) ? usages[id] : usages[id] = [];

            // The entity itself is appended to its own list. A flagged entity's list therefore
            // always has at least one element, even with no retrieves or page usages.
            list.Add(entity);
        }

        return usages;
    }

    private static IEnumerable<Usage> GetMicroflowRetrieveActionUsages(Dictionary<EntityIdentifier, IEntity> entities,
        IEnumerable<Usage> allUsages)
    {
        // Keeps database retrieve usages of flagged entities, but skips those whose source's
        // container's container reports IsDisabled.
        return allUsages.Where(usage =>
            usage.Origin is DatabaseRetrieveSource source &&
            !source.Container.Container.IsDisabled() &&
            usage.Identifier is EntityIdentifier entityReference &&
            entities.ContainsKey(entityReference));
    }

    private static IEnumerable<Usage> GetPageUsages(
        Dictionary<EntityIdentifier, IEntity> entities, 
        IEnumerable<Usage> allUsages)
    {
        // Only usages inside Page documents that point at a flagged entity.
        var entityUsages = allUsages
            .Where(u => u.Document is Zenranix.Modeler.WebUI.Forms.Documents.Pages.Page &&
                   u.Identifier is EntityIdentifier entityReference &&
                   entities.ContainsKey(entityReference));

        // Page usages are kept only when DomainModelUtils.CheckContainerType accepts the origin
        // against these three widget types.
        var possibleTypes = new HashSet<System.Type>
        {
            typeof(ListView),
            typeof(DataView),
            typeof(DataGrid)
        };

        return entityUsages
            .Where(u => DomainModelUtils.CheckContainerType(u.Origin, possibleTypes));
    }

    /// <summary>
    /// Compares every unordered pair of rules once (i &lt; j). Only rules with at least one
    /// predicate and full read access are compared. With rules R1, R2 and R3, the pairs tried are
    /// (R1,R2), (R1,R3) and (R2,R3).
    /// </summary>
    private static IList<NegatedConstraints> GetNegatedConstraints(IEntity entity)
    {
        var rules = entity.AccessRules.Where(r => r.XPathConstraint?.Predicates?.Count > 0)
            .Where(HasFullReadAccess)
            .Select(rule => (rule, rule.XPathConstraint)).ToList();

        static (AccessRule, XPathConstraint) ChooseRuleWithConstraint((AccessRule, XPathConstraint) first,
            (AccessRule, XPathConstraint) second, XPathConstraint neededConstraint)
        {
            // Returns first when its constraint is the needed one, otherwise second. This maps the
            // constraint order from AreConstraintsNegated back onto the rules.
            return first.Item2 != neededConstraint ? second : first;
        }

        // A HashSet, so pairs that compare equal by the struct's field values are stored once.
        var result = new HashSet<NegatedConstraints>();
        for (var i = 0; i < rules.Count; ++i)
        {
            for (var j = i + 1; j < rules.Count; ++j)
            {
                var negated = AreConstraintsNegated(rules[i].Item2, rules[j].Item2);

                if (negated.HasValue)
                {
                    var negatedConstraint = new NegatedConstraints()
                    {
                        first = ChooseRuleWithConstraint(rules[i], rules[j], negated.Value.Item1),
                        second = ChooseRuleWithConstraint(rules[i], rules[j], negated.Value.Item2)
                    };

                    result.Add(negatedConstraint);
                }
            }
        }

        return result.ToList();
    }

    /// <summary>
    /// True when every member access has rights above zero. With 3 members of which one has 0
    /// rights, 2 &gt;= 3 fails. A rule with no member accesses passes, because 0 &gt;= 0.
    /// </summary>
    private static bool HasFullReadAccess(AccessRule rule)
    {
        var readNumber = rule.MemberAccesses.Count(m => m.AccessRights > 0);
        var totalNumber = rule.MemberAccesses.Count;

        return readNumber >= totalNumber;
    }

    /// <summary>
    /// Returns the pair ordered as (negating constraint, plain constraint), or None when the
    /// constraints do not differ by exactly one negated predicate.
    /// </summary>
    private static Option<(XPathConstraint, XPathConstraint)> AreConstraintsNegated(XPathConstraint constraintA,
        XPathConstraint constraintB)
    {
        // True when funA is the negated form of expressionB. Either both are two-argument calls
        // with the same arguments in either order, funA being != and expressionB being =; or
        // expressionB is a bare path that funA tests with not(path), path = false() or false() =
        // path.
        bool CheckExpressions(FunctionCallExpr funA, Expr expressionB)
        {
            switch (expressionB)
            {
                case FunctionCallExpr funB:
                {
                    if (funA.Arguments.Count == 2 && funB.Arguments.Count == 2)
                    {
                        var comparer = new ExprComparer();
                        var args =
                            (comparer.Equals(funA.Arguments[0], funB.Arguments[0]) &&
                             comparer.Equals(funA.Arguments[1], funB.Arguments[1])) ||
                            (comparer.Equals(funA.Arguments[0], funB.Arguments[1]) &&
                             comparer.Equals(funA.Arguments[1], funB.Arguments[0]));
                    
                        if (args)
                        {
                            // Only != against = is recognised in this direction. The caller
                            // retries with the roles swapped to cover = against !=.
                            if (funA.FunctionName == "!=")
                            {
                                return funB.FunctionName == "=";
                            }
                        }
                    }

                    break;
                }
                case LocationPath pathB:
                {
                    if (funA.Arguments.Count == 2 && funA.FunctionName == "=" &&
                        funA.Arguments[1] is LocationPath locationPath && IsFalse(funA.Arguments[0]))
                    {
                        var comparer = new ExprComparer();
                        return comparer.Equals(locationPath, pathB);
                    }

                    if (funA.Arguments.Count == 2 && funA.FunctionName == "=" &&
                        funA.Arguments[0] is LocationPath locationPath2 && IsFalse(funA.Arguments[1]))
                    {
                        var comparer = new ExprComparer();
                        return comparer.Equals(locationPath2, pathB);
                    }

                    if (funA.Arguments.Count == 1 && funA.Arguments[0] is LocationPath locationPath3 &&
                        funA.FunctionName == "not")
                    {
                        var comparer = new ExprComparer();
                        return comparer.Equals(locationPath3, pathB);
                    }


                    break;
                }
            }

            return false;
        }

        bool IsFalse(Expr expr) => expr is FunctionCallExpr { FunctionName: "false" };

        // not(@Module.Customer/Username) <-> @Module.Customer/Username!!
        // not(not(@Module.Customer/Username)) <-> @Module.Customer/Username
        // @Module.Customer/Username = false() <-> @Module.Customer/Username!!

        // XPathPredicateComparer treats !expression and expression as different
        var xPathComparer = new XPathPredicateComparer();

        var constraintsA = constraintA.Predicates;
        var constraintsB = constraintB.Predicates;

        // Removes the predicates both constraints share. Example: A = [Active = true(), X != Y]
        // and B = [Active = true(), X = Y] leave only X != Y in A and X = Y in B.
        var predicatesA = constraintsA.Except(constraintsB, xPathComparer).ToList();
        var predicatesB = constraintsB.Except(constraintsA, xPathComparer).ToList();

        // More than one leftover predicate on either side means the constraints differ in more
        // than a single negation.
        if (predicatesA.Count != 1 || predicatesB.Count != 1)
            return None;

        var a = predicatesA.First().Expr;
        var b = predicatesB.First().Expr;

        // Tries A's predicate as the negating form first, then B's, so the first element of the
        // returned tuple is always the constraint that holds the negation.
        if (a is FunctionCallExpr funA && CheckExpressions(funA, b))
        {
            return From(new ValueTuple<XPathConstraint, XPathConstraint>(constraintA, constraintB));
        }

        if (b is FunctionCallExpr funB && CheckExpressions(funB, a))
        {
            return From(new ValueTuple<XPathConstraint, XPathConstraint>(constraintB, constraintA));
        }

        return None;
    }

    protected override IEnumerable<BestPracticeBotRecommendation> DetectRecommendations(
        BestPracticeBotContext context) =>
        GetEntitiesWithNegatingAccessConstraints(context)
            .Select(ruleEntry =>
            {
                var (entity, constraints, usageList) = ruleEntry;
                var builder = BestPracticeBotRecommendation.CreateBuilder()
                    .WithBestPractice(BestPractice)
                    .WithShortDescriptionForL1(ShortDescription(entity, constraints))
                    .WithL2Identified(L2Identified(constraints))
                    .WithL2PotentialImpact(L2PotentialImpact)
                    .WithL2HowToFix(L2HowToFix)
                    .WithCauseLocation(RecommendationAnalyticsCauseLocation.ForAccessRule(constraints.first.Item1));

                // Usage locations are attached only to a non-empty list. The empty-list fallback
                // from GetEntitiesWithNegatingAccessConstraints would skip this step.
                if (usageList.Count > 0)
                    builder.WithUsageLocations(usageList);

                return builder.Build();
            });
}
