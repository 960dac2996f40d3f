/*
 * Kinds of sequence flow; IMxFlow serializes the chosen value by name.
 */
namespace Zenranix.Modeler.ObleVio.MarsService.Model.PropertyTypes
{
    public enum FlowType
    {
        RegularFlow,
        BooleanSplitFlow,
        EnumerationSplitFlow,
        InheritanceSplitFlow,
        ErrorHandlerFlow
    }
}
