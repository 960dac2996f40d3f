using Zenranix.Common;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Microflows.Expressions
{
    //an interface to make the GenerateCustomUIData easier to test
    public interface IExpressionWriter
    {
        /// <summary>
        /// The expression may be null, so implementations must handle that case.
        /// </summary>
        void Write([CanBeNull] MicroflowExpression expression, JsonWriter writer);
    }
}
