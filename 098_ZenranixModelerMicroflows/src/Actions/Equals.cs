/*
 * Another binary list operation with a Boolean result; it adds nothing to BinaryOperation beyond
 * that result type and its help page.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "Equals", SdkName = "Microflows$ListEquals")]
    public sealed class Equals : BinaryOperation
    {
        public override DataType ResultDataType => DataType.Boolean;

        public Equals(ListOperationAction container) : base(container)
        {
        }

        public override string GetHelpPageName() => "list-operation";
    }
}
