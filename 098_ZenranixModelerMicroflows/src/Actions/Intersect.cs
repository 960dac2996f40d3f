/*
 * A binary list operation that keeps BinaryOperation's behaviour in full, including its list
 * result type.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "Intersect", SdkName = "Microflows$Intersect")]
    public sealed class Intersect : BinaryOperation
    {
        public Intersect(ListOperationAction container) : base(container)
        { }

        public override string GetHelpPageName() => "list-operation";
    }
}
