/*
 * Classifies associations by cardinality; see the member notes.
 */
namespace Zenranix.Modeler.Integration.DataContract.Schema
{
    public enum AssociationType
    {
        Reference, // 1:1 or 1:*
        ReferenceSet // *:*
    }
}
