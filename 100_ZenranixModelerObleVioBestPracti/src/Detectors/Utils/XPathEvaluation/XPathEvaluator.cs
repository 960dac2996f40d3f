/*
 * Decides whether the bracketed predicates of an XPath constraint put cheaper and more specific
 * parts first. Costs come from XPathScoringEvaluator and pairwise comparisons from
 * XPathPartsOrderingPredicateEvaluator. A single predicate is checked inside its own
 * and-expressions; with several, each adjacent pair is compared left to right. A result is
 * returned only when some ordering is not optimal, otherwise Option.None.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils.XPathEvaluation;

static class XPathEvaluator
{
    /// <summary>
    /// Score for a part that cannot be scored; same value as XPathScoringEvaluator.UNKNOWN_SCORE.
    /// </summary>
    internal static int UNKNOWN_SCORE => -1;

    public static int Evaluate(XPathEvaluatorContext context, out HashSet<string> explanations)
    {
        explanations = new HashSet<string>();
        // Sums all predicate costs outside any or; returns -1 when the constraint or its
        // predicates are missing.
        return XPathScoringEvaluator.Evaluate(context, explanations, false);
    }

    public static Option<XPathEvaluationResult> ArePartsOptimallyOrdered(XPathEvaluatorContext context)
    {
        if (context.xPath?.Predicates == null)
        {
            return Option.None;
        }
        int score = Evaluate(context, out _);
        bool isOptimal = true;
        HashSet<string> explanations = new HashSet<string>();
        string howToFix = String.Empty;

        // With one predicate, the ordering inside it decides, and its explanations and advice
        // replace the empty defaults.
        if (context.xPath.Predicates.Count == 1)
        {
            isOptimal = XPathPartsOrderingPredicateEvaluator.EvaluateIsOptimalByScoreAndSpecificity(context.xPath.Predicates.Single(), context, out explanations, out howToFix);
        }

        if (context.xPath.Predicates.Count > 1)
        {
            bool isScoreAndSpecificityOptimalForAllPredicates = true;
            bool isScoreOptimalForAllPredicates = true;
            for (int i = 1; i < context.xPath.Predicates.Count; i++)
            {
                var leftPredicate = context.xPath.Predicates[i - 1];
                var rightPredicate = context.xPath.Predicates[i];
                HashSet<string> innerExplanations = new HashSet<string>();
                // Passing true as isCrossPredicate keeps the helper's advice generic, so the
                // pair-level advice chosen below applies.
                var scoreResults = XPathPartsOrderingPredicateEvaluator.EvaluateLeftCostsLessForAnd(innerExplanations, context.project, false, leftPredicate.Expr, rightPredicate.Expr, true);

                if (!scoreResults.isOptimal)
                {
                    innerExplanations.ForEach(e => explanations.Add(e));
                    isScoreAndSpecificityOptimalForAllPredicates = false;
                }
                // Specificity is compared when the cost order fails or the two costs tie; for
                // example [a] and [b] both costing 0 fall through to comparing path lengths.
                if (!scoreResults.isOptimal || scoreResults.isEqual)
                {
                    HashSet<string> specificityExplanations = new HashSet<string>();
                    var specificityResults = XPathPartsOrderingPredicateEvaluator.EvaluateLeftIsMoreSpecificForAnd(specificityExplanations, leftPredicate.Expr, rightPredicate.Expr, true, context);

                    if (!specificityResults.isOptimal)
                    {
                        specificityExplanations.ForEach(e => explanations.Add(e));
                        isScoreOptimalForAllPredicates = false;
                    }
                }
            }
            // In the multi-predicate case howToFix is still empty here, so advice is picked by
            // which check failed, cost failures taking precedence.
            if (string.IsNullOrEmpty(howToFix))
            {
                if (!isScoreAndSpecificityOptimalForAllPredicates)
                {
                    howToFix = XPathEvaluatorExplanationTexts.HowToFixPlaceCheaperXPathPredicatesToLeft;
                }
                else if (!isScoreOptimalForAllPredicates)
                {
                    howToFix = XPathEvaluatorExplanationTexts.HowToFixPlaceMoreSpecificXPathPredicatesToLeft;
                    explanations.Add(XPathEvaluatorExplanationTexts.RelevantDataVolumeMillions);
                }
                else
                {
                    howToFix = XPathEvaluatorExplanationTexts.HowToFixDefault;
                }
            }
            // isScoreOptimalForAllPredicates is cleared only by specificity failures, so both
            // flags must hold.
            isOptimal = isScoreAndSpecificityOptimalForAllPredicates && isScoreOptimalForAllPredicates;
        }

        if (isOptimal)
        {
            return Option.None;
        }
        return new XPathEvaluationResult(score, context, explanations, howToFix);
    }
}
