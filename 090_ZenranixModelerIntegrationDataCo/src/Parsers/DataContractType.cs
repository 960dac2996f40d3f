/*
 * OData versions a data contract can be parsed from, newest first.
 */
namespace Zenranix.Modeler.Integration.DataContract.Parsers
{
    public enum DataContractType
    {
        ODataV4,
        ODataV3,
        ODataV2
    }
}
