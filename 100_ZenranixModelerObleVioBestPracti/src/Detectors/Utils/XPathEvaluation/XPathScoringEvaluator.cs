/*
 * Assigns a performance cost to XPath expressions by summing fixed penalties over the function
 * calls in the tree, doubling the penalty of any call below an or. Each and is also checked for
 * having its cheaper side on the left, and that verdict is combined across the tree. Penalties add
 * their explanation texts to the shared set, and the costs feed the ordering checks in
 * XPathPartsOrderingPredicateEvaluator and XPathEvaluator.Evaluate.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.XPathConstraints;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils.XPathEvaluation;

static class XPathScoringEvaluator
{
    public const int UNKNOWN_SCORE = -1;
    /// <summary>
    /// Sums the cost of each predicate; -1 when the constraint or its predicate list is missing, 0
    /// for an empty list.
    /// </summary>
    internal static int Evaluate(XPathEvaluatorContext context, HashSet<string> explanations, bool isInsideOr)
    {
        if (context.xPath?.Predicates == null)
        {
            return -1;
        }
        return context.xPath.Predicates.Select(p => Evaluate(p.Expr, explanations, context.project, isInsideOr)).Sum(p => p.score);
    }

    internal static (int score, bool isOptimalOrderingOfAnd) Evaluate(Expr expr, HashSet<string> explanations, IProject project, bool isInsideOr)
    {

        return Evaluate(expr, isInsideOr, explanations, project);
    }

    /// <summary>
    /// A call costs its own penalty plus the costs of its arguments, and an or marks its subtree
    /// for doubling. Example: or(not(a), =(b,c)) costs 0 + 4*2 + 0 = 8.
    /// </summary>
    static (int score, bool isOptimalOrderingOfAnd) Evaluate(FunctionCallExpr fun, bool isInsideOr, HashSet<string> explanations, IProject project)
    {
        var direct = GetScoreAndIsOptimalOrderingOfFunction(fun, isInsideOr, explanations, project);

        bool activeIsInsideOr = isInsideOr || fun.FunctionName == "or";

        // Sum and All each enumerate this query, so the arguments are evaluated once for each; an
        // explanation added twice leaves the HashSet unchanged.
        var children = fun.Arguments.Select(a => Evaluate(a, activeIsInsideOr, explanations, project));
        int score = direct.score + children.Sum(a => a.score);
        bool allOrderingsAreOptimal = direct.isOptimalOrderingOfAnd && children.All(a => a.isOptimalOrderingOfAnd);

        return (score, allOrderingsAreOptimal);
    }

    static (int score, bool isOptimalOrderingOfAnd) Evaluate(Expr expr, bool isInsideOr, HashSet<string> explanations, IProject project)
    {
        if (expr is FunctionCallExpr fun)
        {
            return Evaluate(fun, isInsideOr, explanations, project);
        }
        // Location paths, literals and other non-calls cost nothing and count as well ordered.
        return (0, true);
    }

    /// <summary>
    /// For and, the sides are evaluated only to compare them: the left must not cost more than the
    /// right, and both must be well ordered inside. Their costs are added by the caller as
    /// children, not here. An and is expected to have two arguments.
    /// </summary>
    static (int score, bool isOptimalOrderingOfAnd) GetScoreAndIsOptimalOrderingOfFunction(FunctionCallExpr fun, bool isInsideOr, HashSet<string> explanations, IProject project)
    {
        int score = GetDirectScoreOfFunction(fun, explanations, project);
        bool directIsOptimalOrderingOfAnd = true;
        if (fun.FunctionName == "and")
        {
            var left = fun.Arguments[0];
            var right = fun.Arguments[1];
            var leftScore = Evaluate(left, isInsideOr, explanations, project);
            var rightScore = Evaluate(right, isInsideOr, explanations, project);
            directIsOptimalOrderingOfAnd = (leftScore.score <= rightScore.score) && leftScore.isOptimalOrderingOfAnd && rightScore.isOptimalOrderingOfAnd;
        }

        // Doubling applies only to this call's own penalty, so a not inside an or costs 8 instead
        // of 4.
        return (isInsideOr ? score * 2 : score, directIsOptimalOrderingOfAnd);
    }

    /// <summary>
    /// Fixed penalties: not costs 4, or 8 when its first argument is a path starting with an
    /// association step; contains costs 6 when its first argument is a path whose first step is an
    /// unlimited-length string attribute, resolved through the project; everything else costs 0.
    /// </summary>
    static int GetDirectScoreOfFunction(FunctionCallExpr fun, HashSet<string> explanations, IProject project)
    {
        switch (fun.FunctionName)
        {
            case "=":
                return 0;
            case "or":
                return 0;
            case "not":
                // Both notes are added for each not(), including when the larger association
                // penalty applies.
                explanations.Add(XPathEvaluatorExplanationTexts.NotCanCausePerformanceIssues);
                explanations.Add(XPathEvaluatorExplanationTexts.RelevantDataVolumeHundredThousands);
                if (fun.Arguments.Any())
                {
                    if (fun.Arguments[0] is LocationPath loc && loc.Path is AssociationStep)
                    {
                        explanations.Add(XPathEvaluatorExplanationTexts.NotAssocationIsExpensive);
                        return 8;
                    }
                }
                return 4;
            case "contains":
                if (fun.Arguments.Any())
                {
                    if (fun.Arguments[0] is LocationPath loc)
                    {
                        if (loc.Path is AttributeStep attr && (attr.AttributeId.HasValue && (project.Resolve(attr.AttributeId.Value).Type as DomainModels.StringAttributeType)?.HasUnlimitedLength == true))
                        {
                            explanations.Add(XPathEvaluatorExplanationTexts.ContainsFunctionIsSlowWithUnlimitedString);
                            explanations.Add(XPathEvaluatorExplanationTexts.RelevantDataVolumeHundredThousands);
                            return 6;
                        }
                    }
                }
                return 0;
            default:
                return 0;
        }
    }
}
