/*
 * Adds a timeout check: when UseRequestTimeOut is set, the timeout expression must be Integer, and
 * a null expression also gets the error because its type comes out null.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration
{
    public static class HasTimeOutExtensions
    {
        public static void CheckTimeOut(this IHasTimeOut hasTimeOut, IProblems problems, IDocumentObject documentObject)
        {
            if (hasTimeOut.UseRequestTimeOut)
            {
                if (hasTimeOut.TimeOutExpression?.GetExpressionType(hasTimeOut.CreateExpressionContext(DataType.Integer)) != DataType.Integer)
                {
                    problems.AddError(ProblemDescriptions.CE0233__EXPRESSION_FOR_TIMEOUT_S_SHOULD_BE_INTEGER).At(documentObject);
                }
            }
        }
    }
}
