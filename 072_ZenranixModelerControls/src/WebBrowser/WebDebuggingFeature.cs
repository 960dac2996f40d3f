/*
 * Declares a hidden command-line option, named by FeatureName, that takes a value and has an empty
 * description.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Controls.WebBrowser
{
    [Service]
    public class WebDebuggingFeature : IOptionDefinition
	{
		internal static string FeatureName => "web-debug-config-file";
		public string Name => FeatureName;
        public string Description => "";
        public bool TakesValue => true;
        public bool IsHidden => true;
    }
}
