/*
 * Features whose enabled state is reported through experimental-option analytics events.
 */
namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
    public enum ExperimentalFeature
    {
        ProjectExplorer,
        ChangesPane,
        Toolbox,
        Connector,
        Watchman
    }
}
