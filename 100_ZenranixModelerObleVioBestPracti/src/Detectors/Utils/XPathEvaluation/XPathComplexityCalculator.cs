/*
 * Rates an XPath constraint's complexity as the number of bracketed predicates minus one, plus the
 * deepest nesting of function calls found in any predicate. Returns -1 when the constraint or its
 * predicate list is missing.
 */
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.XPathConstraints;
using System.Linq;
using MoreLinq;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils.XPathEvaluation;

static class XPathComplexityCalculator
{
    public static int CalculateComplexity(XPathEvaluatorContext context)
    {
        if (context.xPath?.Predicates == null)
        {
            return -1;
        }
        // Example: two predicates, the deeper being and(=(a,b), c): = scores 1+max(1,1)=2, c
        // scores 1, and scores 1+max(2,1)=3, so the total is 2-1+3 = 4.
        return context.xPath.Predicates.Count - 1 + context.xPath.Predicates.Max(p => CalculateComplexity(p.Expr));
    }

    static int CalculateComplexity(Expr expr, int scoreOfNonFunction = 1)
    {
        if (expr is FunctionCallExpr fun)
        {
            return CalculateComplexityOfFunction(fun);
        }
        return scoreOfNonFunction;
    }

    static int CalculateComplexityOfFunction(FunctionCallExpr fun)
    {
        if (fun.Arguments.Count > 1)
        {
            return 1 + fun.Arguments.Max(a => CalculateComplexity(a));
        }
        else if (fun.Arguments.Count == 1)
        {
            // A lone non-function argument counts 0, so not(x) scores 1 while f(x,y) scores 2.
            return 1 + fun.Arguments.Max(a => CalculateComplexity(a, 0));
        }
        return 0;
    }
}
