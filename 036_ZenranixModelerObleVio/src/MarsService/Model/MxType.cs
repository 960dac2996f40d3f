/*
 * Value kinds for data types; PEList and NPEList are the list forms that the retrieve
 * recommendation creator checks.
 */
namespace Zenranix.Modeler.ObleVio.MarsService.Model
{
    public enum MxType
    {
        Binary,
        Boolean,
        DateTime,
        Enumeration,
        NPE,
        NPEList,
        Number,
        PE,
        PEList,
        String,
        Void
    }
}
