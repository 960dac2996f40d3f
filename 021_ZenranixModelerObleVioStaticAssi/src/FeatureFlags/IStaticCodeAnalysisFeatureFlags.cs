/*
 * Exposes whether static code analysis is switched on.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.FeatureFlags
{
    public interface IStaticCodeAnalysisFeatureFlags
    {
        bool IsStaticCodeAnalysisEnabled { get; }
    }
}
