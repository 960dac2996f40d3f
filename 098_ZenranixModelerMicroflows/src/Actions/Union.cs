/*
 * A binary list operation with BinaryOperation's behaviour and list result type;
 * ListOperationAction creates one as its default operation.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "Union", SdkName = "Microflows$Union")]
    public sealed class Union : BinaryOperation
    {
        public Union(ListOperationAction container) : base(container)
        {
        }

        public override string GetHelpPageName() => "list-operation";
    }
}
