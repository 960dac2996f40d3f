/*
 * Holds one XPath ordering finding in read-only properties: the total score, the source context,
 * the explanation texts and a single piece of advice, built by
 * XPathEvaluator.ArePartsOptimallyOrdered.
 */
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.XPathConstraints;
using System.Collections.Generic;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils.XPathEvaluation;

public class XPathEvaluationResult
{
    public int Score { get; }
    public XPathEvaluatorContext Context { get; }
    public HashSet<string> Explanations { get; }
    public string HowToFix { get; }

    public XPathEvaluationResult(int score, XPathEvaluatorContext context, HashSet<string> explanations, string howToFix)
    {
        Score = score;
        Context = context;
        Explanations = explanations;
        HowToFix = howToFix;
    }
}
