/*
 * Two experimental feature switches, each on only when the modeler GUI includes experimental
 * features and its app setting is set.
 */
using System.Configuration;

namespace Zenranix.Modeler.Integration
{
    public static class ShowHiddenModulesFeature
    {
        public static bool IsEnabled
        {
            // The comparison is exact and case-sensitive, so "True" or a missing key leaves the
            // feature off.
            get { return ModelerGui.Instance.IncludeExperimentalFeatures && ConfigurationManager.AppSettings["EnableShowHiddenModules"] == "true"; }
        }
    }

    public static class RestFeature
    {
        public static bool IsEnabled
        {
            get { return ModelerGui.Instance.IncludeExperimentalFeatures  && ConfigurationManager.AppSettings["EnableRest"] == "true"; }
        }
    }
}
