/*
 * Abstract base for document objects that hold a data type. Each subclass converts itself to a
 * DataType value through ToDataType, and the base help page is data-types.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataTypes;

[ModelClass("DataTypes", "DataType", SdkName = "DataTypes$DataType")]
public abstract class DataTypeStorage : DocumentObject<IDocumentObject>
{
    [Pure]
    public abstract DataType ToDataType();

    protected DataTypeStorage(IDocumentObject container)
        : base(container)
    {
    }

    public override string GetHelpPageName()
    {
        return "data-types";
    }
}
