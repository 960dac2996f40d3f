/*
 * Tree item models that can be switched on and off through IsEnabled.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces
{
    public interface IStaticCodeAnalysisTreeItemModelWithEnable
    {
        bool IsEnabled { get; set; }
    }
}
