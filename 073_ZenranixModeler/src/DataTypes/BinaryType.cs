/*
 * Model object for the binary data type: ToDataType always returns DataType.Binary, and the help
 * page is the shared data-types page.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataTypes;

[ModelClass("DataTypes", "BinaryType", SdkName = "DataTypes$BinaryType")]
public sealed class BinaryType : DataTypeStorage
{
    public override DataType ToDataType()
    {
        return DataType.Binary;
    }

    public BinaryType(IDocumentObject container) : base(container)
    {
    }

    public override string GetHelpPageName()
    {
        return "data-types";
    }
}
