/*
 * The OData protocol versions an EDM model can report, newest first.
 */
namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData
{
    public enum ODataVersion
    {
        OData4,
        OData3,
        OData2
    }
}
