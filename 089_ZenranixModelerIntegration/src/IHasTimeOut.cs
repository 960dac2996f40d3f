/*
 * Contract for a request time-out setting. It holds a flag saying whether the time-out is used,
 * the expression giving its value, and a factory for expression contexts.
 */
using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;

namespace Zenranix.Modeler.Integration
{
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public interface IHasTimeOut
    {
        bool UseRequestTimeOut { get; }
        MicroflowExpression TimeOutExpression { get; }

        /// <summary>
        /// The parameter is a params array, so callers may pass any number of expected data types,
        /// including none.
        /// </summary>
        IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes);
    }
}
