/*
 * Pairs a microflow expression with a display caption, and both are fixed once constructed.
 */
using Zenranix.Modeler.Microflows.Expressions;

namespace Zenranix.Modeler.CodeActions
{
    internal class ParameterValueWrapper
    {
        public ParameterValueWrapper(MicroflowExpression value, string caption)
        {
            Value = value;
            Caption = caption;
        }

        public MicroflowExpression Value { get; }

        public string Caption { get; }
    }
}
