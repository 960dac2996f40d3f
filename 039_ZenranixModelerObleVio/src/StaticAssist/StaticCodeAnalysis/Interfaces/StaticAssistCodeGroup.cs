/*
 * Names three groups of code: pages, microflows and domain models.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces
{
    public enum StaticAssistCodeGroup
    {
        Pages,
        Microflows,
        DomainModels
    }
}
