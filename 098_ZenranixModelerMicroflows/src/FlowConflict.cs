/*
 * Marks a conflict between normal and error flows, in either direction, or None.
 */
namespace Zenranix.Modeler.Microflows
{
    public enum FlowConflict
    {
        None,
        ErrorFlowToNormalFlow,
        NormalFlowToErrorFlow,
    }
}
