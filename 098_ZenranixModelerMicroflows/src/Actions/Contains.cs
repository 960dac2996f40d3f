/*
 * A binary list operation whose result is Boolean instead of the list type; the second-variable
 * field, checks and renaming come unchanged from BinaryOperation.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "Contains", SdkName = "Microflows$Contains")]
    public sealed class Contains : BinaryOperation
    {
        public override DataType ResultDataType => DataType.Boolean;

        public Contains(ListOperationAction container) : base(container)
        {
        }

        public override string GetHelpPageName() => "list-operation";
    }
}
