/*
 * Reads the flag once, at construction: it is true only when the enable-static-assist switch was
 * given. Changes to the options after that are not picked up.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.FeatureFlags
{
  [Service]
  public class StaticCodeAnalysisFeatureFlags : IStaticCodeAnalysisFeatureFlags
  {
    public StaticCodeAnalysisFeatureFlags(IOptionProvider optionProvider)
    {
      IsStaticCodeAnalysisEnabled = optionProvider.Options.IsOptionSpecified<IsStaticCodeAnalysisEnabledOption>();
    }

    public bool IsStaticCodeAnalysisEnabled { get; }
  }
}
