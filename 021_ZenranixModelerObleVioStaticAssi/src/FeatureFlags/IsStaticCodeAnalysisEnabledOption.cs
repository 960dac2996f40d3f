/*
 * Declares a hidden command-line switch, "enable-static-assist", that takes no value. Its presence
 * alone turns the feature on, as StaticCodeAnalysisFeatureFlags reads it.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.FeatureFlags
{
  [Service]
  public class IsStaticCodeAnalysisEnabledOption : IOptionDefinition
  {
    public string Name => "enable-static-assist";
    public string Description => "Enable the Static Assist feature.";
    public bool TakesValue => false;
    public bool IsHidden => true;
  }
}
