/*
 * Values of IMxFlow.FlowType: a regular flow, one flow kind per split type, and an error handler
 * flow.
 */
namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.PropertyTypes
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
