/*
 * Describes one aggregate over a list as get-only values fixed at construction, and each
 * constructor fills a different subset while the rest stay null. A reduce aggregate pairs an
 * expression with a ReduceListFunction that gives the result data type and the expression for the
 * starting value.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.MicroflowExpressions;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows
{
    public class AggregateListFunction : IAggregateListFunction
    {
        /// <summary>
        /// All three properties stay null here.
        /// </summary>
        public AggregateListFunction() { }

        public AggregateListFunction(IMicroflowExpression expression)
        {
            Expression = expression;
        }

        public AggregateListFunction(IAttribute attribute)
        {
            Attribute = attribute;
        }

        /// <summary>
        /// Only this overload sets ReduceListFunction, and Attribute stays null.
        /// </summary>
        public AggregateListFunction(IMicroflowExpression expression, ReduceListFunction reduceListType)
        {
            Expression = expression;
            this.ReduceListFunction = reduceListType;
        }

        public IMicroflowExpression? Expression { get; }
        public IAttribute? Attribute { get; }
        public ReduceListFunction? ReduceListFunction { get; }
    }

    public class ReduceListFunction
    {
        /// <summary>
        /// Neither argument is checked for null.
        /// </summary>
        public ReduceListFunction(DataType dataType, IMicroflowExpression initialValueExpression)
        {
            DataType = dataType;
            InitialValueExpression = initialValueExpression;
        }

        public DataType DataType { get; }
        public IMicroflowExpression InitialValueExpression { get; }
    }
}
