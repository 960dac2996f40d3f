/*
 * Checks whether the parts joined by and inside XPath predicates are well ordered, first by cost
 * and then by specificity. Cost comes from XPathScoringEvaluator, and the left side of an and
 * passes when its score is not higher than the right's. Specificity is the number of steps in a
 * location path, and the left passes when it has at least as many. Both walks descend through
 * calls with one or two arguments and treat anything else as passing with an unknown or zero
 * value. ScoringResult and SpecificityResult carry each verdict back up.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.XPathConstraints;
using System;
using System.Collections.Generic;
using System.Linq;
using MoreLinq;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils.XPathEvaluation;

static class XPathPartsOrderingPredicateEvaluator
{

    /// <summary>
    /// Runs the cost check on the whole predicate and, only when it passes with equal sides, the
    /// specificity check; the first failing check supplies howToFix, otherwise HowToFixDefault
    /// stays.
    /// </summary>
    public static bool EvaluateIsOptimalByScoreAndSpecificity(XPathPredicate predicate, XPathEvaluatorContext context, out HashSet<string> explanations, out string howToFix)
    {
        explanations = new HashSet<string>();

        howToFix = XPathEvaluatorExplanationTexts.HowToFixDefault;

        var scoreResults = EvaluateLeftCostsLess(predicate.Expr, context, explanations);

        if (!scoreResults.isOptimal)
        {
            howToFix = scoreResults.howToFix;
            return false;
        }

        if (!scoreResults.isOptimal || scoreResults.isEqual)
        {
            var specificityResults = EvaluateLeftIsMoreSpecific(predicate.Expr, explanations, context);

            if (!specificityResults.isOptimal)
            {
                howToFix = specificityResults.howToFix;
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Walks down to each and and compares its sides' specificity. For other two-argument calls
    /// both sides must pass, and the advice comes from the left side if it fails, else from the
    /// right.
    /// </summary>
    static SpecificityResult EvaluateLeftIsMoreSpecific(Expr expr, HashSet<string> explanations, XPathEvaluatorContext context)
    {
        if (expr is FunctionCallExpr fun)
        {
            if (fun.Arguments.Count == 1)
            {
                return EvaluateLeftIsMoreSpecific(fun.Arguments[0], explanations, context);
            }
            else if (fun.Arguments.Count == 2)
            {
                var left = fun.Arguments[0];
                var right = fun.Arguments[1];

                if (fun.FunctionName == "and")
                {
                    return EvaluateLeftIsMoreSpecificForAnd(explanations, left, right, false, context);
                }
                else
                {
                    var resultOne = EvaluateLeftIsMoreSpecific(left, explanations, context);
                    var resultTwo = EvaluateLeftIsMoreSpecific(right, explanations, context);

                    int specificity = Math.Max(resultOne.specificity, resultTwo.specificity);
                    bool isOptimal = resultOne.isOptimal && resultTwo.isOptimal;
                    string howToFix = resultOne.isOptimal ? resultTwo.howToFix : resultOne.howToFix;
                    return new SpecificityResult(isOptimal, specificity, howToFix);
                }
            }
        }
        // Non-calls and calls with no or more than two arguments pass with UNKNOWN_SCORE, so they
        // never make a parent here fail.
        return new SpecificityResult(true, XPathEvaluator.UNKNOWN_SCORE, string.Empty);
    }

    /// <summary>
    /// Left passes when its specificity is at least the right's: left a/b (2 steps) against right c
    /// (1 step) passes, the reverse fails. Only within a single predicate are the right side's
    /// explanations copied out, since they name that side as the more specific one.
    /// </summary>
    internal static SpecificityResult EvaluateLeftIsMoreSpecificForAnd(HashSet<string> explanations, Expr left, Expr right, bool isCrossPredicate, XPathEvaluatorContext context)
    {
        var leftExplanations = new HashSet<string>();
        var rightExplanations = new HashSet<string>();

        var resultOne = EvaluateSpecificity(left, leftExplanations, context);
        var resultTwo = EvaluateSpecificity(right, rightExplanations, context);

        bool isOptimal = resultOne.specificity >= resultTwo.specificity;
        int specificity = Math.Max(resultOne.specificity, resultTwo.specificity);

        if (!isOptimal && !isCrossPredicate)
        {
            rightExplanations.ForEach(e => explanations.Add(e));
        }

        string howToFix = resultOne.isOptimal ? resultTwo.howToFix : resultOne.howToFix;
        return new SpecificityResult(isOptimal, specificity, howToFix);

    }

    /// <summary>
    /// A location path scores its step count, so a/b/c gives 3. For two arguments the higher side
    /// wins, ties going left, and only the winner's explanations are kept; one argument passes
    /// through, and any other expression scores 0.
    /// </summary>
    static SpecificityResult EvaluateSpecificity(Expr expr, HashSet<string> explanations, XPathEvaluatorContext context)
    {
        if (expr is FunctionCallExpr fun)
        {
            if (fun.Arguments.Count == 1)
            {
                return EvaluateSpecificity(fun.Arguments[0], explanations, context);
            }
            else if (fun.Arguments.Count == 2)
            {
                var leftExplanations = new HashSet<string>();
                var rightExplanations = new HashSet<string>();

                var resultOne = EvaluateSpecificity(fun.Arguments[0], leftExplanations, context);
                var resultTwo = EvaluateSpecificity(fun.Arguments[1], rightExplanations, context);

                if (resultOne.specificity >= resultTwo.specificity)
                {
                    leftExplanations.ForEach(e => explanations.Add(e));
                    return resultOne;
                }
                else
                {
                    rightExplanations.ForEach(e => explanations.Add(e));
                    return resultTwo;
                }
            }
        }
        else if (expr is LocationPath path)
        {
            XPathStep step = path.Path;
            int score = 0;
            // Follows NextStep links to count steps; a path whose Path is null scores 0.
            while (step != null)
            {
                score++;
                step = step.NextStep;
            }
            string howToFix = XPathEvaluatorExplanationTexts.HowToFixPlaceMoreSpecificXPathStepsToLeft;
            explanations.Add($"'{XPathUtils.ToShortString(path, context.xPath, 12)}' is more specific but is on the right side of AND");
            explanations.Add(XPathEvaluatorExplanationTexts.RelevantDataVolumeMillions);
            return new SpecificityResult(true, score, howToFix);
        }
        return new SpecificityResult(true, 0, XPathEvaluatorExplanationTexts.HowToFixDefault);
    }

    /// <summary>
    /// Walks down to each and and checks its cost order with EvaluateLeftCostsLessForAnd.
    /// isInsideOr turns true below any or and stays true, which doubles penalties in
    /// XPathScoringEvaluator. Other two-argument calls combine both sides: optimal and equal only
    /// if both are, with the larger score.
    /// </summary>
    static ScoringResult EvaluateLeftCostsLess(Expr expr, XPathEvaluatorContext context, HashSet<string> explanations, bool isInsideOr = false)
    {
        if (expr is FunctionCallExpr fun)
        {
            isInsideOr = isInsideOr || fun.FunctionName == "or";
            if (fun.Arguments.Count == 1)
            {
                return EvaluateLeftCostsLess(fun.Arguments[0], context, explanations, isInsideOr);
            }
            else if (fun.Arguments.Count == 2)
            {
                var left = fun.Arguments[0];
                var right = fun.Arguments[1];

                if (fun.FunctionName == "and")
                {
                    return EvaluateLeftCostsLessForAnd(explanations, context.project, isInsideOr, left, right, false);
                }
                else
                {

                    var resultOne = EvaluateLeftCostsLess(left, context, explanations, isInsideOr);
                    var resultTwo = EvaluateLeftCostsLess(right, context, explanations, isInsideOr);

                    int score = Math.Max(resultOne.score, resultTwo.score);
                    bool optimal = resultOne.isOptimal && resultTwo.isOptimal;
                    bool equal = resultOne.isEqual && resultTwo.isEqual;
                    string howToFix = resultOne.isOptimal ? resultTwo.howToFix : resultOne.howToFix;
                    return new ScoringResult(optimal, score, howToFix, equal);
                }
            }
        }
        // Leaves pass as equal with UNKNOWN_SCORE, so a predicate without any and, such as [a =
        // b], goes on to the specificity check.
        return new ScoringResult(true, XPathEvaluator.UNKNOWN_SCORE, XPathEvaluatorExplanationTexts.HowToFixDefault, true);
    }

    /// <summary>
    /// Compares the full costs of both sides, nested penalties included: left =(…) costing 0 before
    /// right not(…) costing 4 passes, swapped it fails. A badly ordered and nested in either side
    /// also makes the result non-optimal.
    /// </summary>
    internal static ScoringResult EvaluateLeftCostsLessForAnd(HashSet<string> explanations, IProject project, bool isInsideOr, Expr left, Expr right, bool isCrossPredicate)
    {
        var leftExplanations = new HashSet<string>();
        var rightExplanations = new HashSet<string>();

        var resultOne = XPathScoringEvaluator.Evaluate(left, leftExplanations, project, isInsideOr);
        var resultTwo = XPathScoringEvaluator.Evaluate(right, rightExplanations, project, isInsideOr);

        bool isEqual = resultOne.score == resultTwo.score;
        bool isOptimal = resultOne.score <= resultTwo.score;

        // Left explanations are reported when the order fails or the left has a bad nested order;
        // right explanations only for its own nested issue, since a costlier right side is
        // expected.
        if (!isOptimal || !resultOne.isOptimalOrderingOfAnd)
        {
            leftExplanations.ForEach(e => explanations.Add(e));
        }
        if (!resultTwo.isOptimalOrderingOfAnd)
        {
            rightExplanations.ForEach(e => explanations.Add(e));
        }

        isOptimal = isOptimal && resultOne.isOptimalOrderingOfAnd && resultTwo.isOptimalOrderingOfAnd;

        string howToFix = XPathEvaluatorExplanationTexts.HowToFixDefault;
        // Across predicates the caller picks its own advice, so HowToFixDefault is kept.
        if (!isOptimal && !isCrossPredicate)
        {
            howToFix = XPathEvaluatorExplanationTexts.HowToFixPlacingCheaperXPathPartToLeftSavesDatabase;
        }

        int score = Math.Max(resultOne.score, resultTwo.score);
        return new ScoringResult(isOptimal, score, howToFix, isEqual);
    }
}

/// <summary>
/// Outcome of a cost comparison; isEqual marks a tie, which lets callers fall back to the
/// specificity check.
/// </summary>
class ScoringResult
{
    readonly internal bool isOptimal;
    readonly internal int score;
    readonly internal string howToFix;
    readonly internal bool isEqual;

    internal ScoringResult(bool isOptimal, int score, string howToFix, bool isEqual)
    {
        this.isOptimal = isOptimal;
        this.score = score;
        this.howToFix = howToFix;
        this.isEqual = isEqual;
    }
}

/// <summary>
/// Outcome of a specificity comparison, carrying the larger specificity of the compared sides.
/// </summary>
class SpecificityResult
{
    readonly internal bool isOptimal;
    readonly internal int specificity;
    readonly internal string howToFix;

    internal SpecificityResult(bool isOptimal, int specificity, string howToFix)
    {
        this.isOptimal = isOptimal;
        this.specificity = specificity;
        this.howToFix = howToFix;
    }
}
