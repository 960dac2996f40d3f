/*
 * Kinds of model element a StaticAssistSuppression can point at.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces
{
    public enum TypeOfElement
    {
        DomainModel,
        Page,
        Microflow,
        Rule,
        Module
    }
}
