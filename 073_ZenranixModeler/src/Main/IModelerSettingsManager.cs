using System;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Main
{
    /// <summary>
    /// SaveSettings stores the current settings. The version-keyed pair reads and writes settings
    /// for each version.
    /// </summary>
    public interface IModelerSettingsManager
    {
        ModelerSettings Settings { get; }

        GlobalSettings GlobalSettings { get; }
        
        /// <summary>
        /// Attention: this stores the settings as a short run (not startup file).
        /// </summary>
        void SaveSettings();
        
        /// <summary>
        /// Raised after settings are saved.
        /// </summary>
        event Action SettingsSaved;
        /// <summary>
        /// Each entry pairs a version string with its settings.
        /// </summary>
        IEnumerable<(string version, ModelerSettings settings)> RetrieveAllSettings();
        void Save(string version, ModelerSettings settings);
    }
}
