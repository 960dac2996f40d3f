/*
 * Recommended retrieve-by-association action; its ReturnType decides between list and single
 * results when recommendations are created.
 */
namespace Zenranix.Modeler.ObleVio.MarsService.Model.Actions
{
    public interface IRetrieveByAssociationAction : IMxObject
    {
        MultiplicityType Multiplicity { get; set; }

        MxType ReturnType { get; set; }
    }
}
