/*
 * Model object for the boolean data type: ToDataType always returns DataType.Boolean, and the help
 * page is the shared data-types page.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataTypes;

[ModelClass("DataTypes", "BooleanType", SdkName = "DataTypes$BooleanType")]
public sealed class BooleanType : DataTypeStorage
{
    public override DataType ToDataType()
    {
        return DataType.Boolean;
    }

    public BooleanType(IDocumentObject container) : base(container)
    {
    }

    public override string GetHelpPageName()
    {
        return "data-types";
    }
}
