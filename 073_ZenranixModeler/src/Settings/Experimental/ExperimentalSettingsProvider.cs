/*
 * Answers whether an experimental feature is switched on by looking up the setting registered for
 * that feature. A feature with no registered setting counts as off.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Settings;

namespace Zenranix.Modeler.Settings.Experimental
{
    [Service]
    internal class ExperimentalSettingsProvider : IExperimentalSettingsProvider
    {
        private readonly IDictionary<ExperimentalFeature, IExperimentalSetting> settingsMap;

        public ExperimentalSettingsProvider(IEnumerable<IExperimentalSetting> settings)
        {
            // ToDictionary throws if two injected settings declare the same feature, so each
            // feature must have exactly one setting.
            settingsMap = settings.ToDictionary(setting => setting.Feature, setting => setting);
        }

        public bool GetSettingValue(ExperimentalFeature feature)
        {
            return settingsMap.TryGetValue(feature, out var setting) && setting.GetValue();
        }
    }
}
