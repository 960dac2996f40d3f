/*
 * Retrieve-by-association action model with a settable multiplicity and return type.
 */
namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public interface IRetrieveByAssociationAction : IMxObject
    {
        MultiplicityType Multiplicity { get; set; }
        MxType ReturnType { get; set; }
    }
}
