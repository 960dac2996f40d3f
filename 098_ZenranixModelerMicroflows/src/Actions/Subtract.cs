/*
 * A binary list operation that keeps BinaryOperation's behaviour in full, including its list
 * result type.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "Subtract", SdkName = "Microflows$Subtract")]
    public sealed class Subtract : BinaryOperation
    {
        public Subtract(ListOperationAction container) : base(container)
        {
        }

        public override string GetHelpPageName() => "list-operation";
    }
}
