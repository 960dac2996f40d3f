/*
 * Bundles the XPath constraint being checked with the project used to resolve attribute types, and
 * is passed to the evaluators.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils.XPathEvaluation;

public class XPathEvaluatorContext
{
    public readonly XPathConstraint xPath;
    public readonly IProject project;
    public XPathEvaluatorContext(XPathConstraint xPath, IProject project)
    {
        this.xPath = xPath;
        this.project = project;
    }
}
