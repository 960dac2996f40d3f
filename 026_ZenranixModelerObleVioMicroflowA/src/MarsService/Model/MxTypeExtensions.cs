/*
 * Four predicates, each true for exactly one MxType member: PE, PEList, NPE or NPEList.
 */
namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model
{
    public static class MxTypeExtensions
    {
        public static bool IsPersistableObject(this MxType mxType) 
            => mxType == MxType.PE;
        
        public static bool IsPersistableList(this MxType mxType) 
            => mxType == MxType.PEList;
        
        public static bool IsNotPersistableObject(this MxType mxType) 
            => mxType == MxType.NPE;
        
        public static bool IsNotPersistableList(this MxType mxType) 
            => mxType == MxType.NPEList;
    }
}
