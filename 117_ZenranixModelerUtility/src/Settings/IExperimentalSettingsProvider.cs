/*
 * Looks up the boolean value for an ExperimentalFeature in one call.
 */
namespace Zenranix.Modeler.Utility.Settings {
    public interface IExperimentalSettingsProvider {
        bool GetSettingValue(ExperimentalFeature feature);
    }
}
