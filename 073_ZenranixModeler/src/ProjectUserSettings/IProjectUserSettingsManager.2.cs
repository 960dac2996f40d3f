/*
 * Gets the settings parts of each project by type, converts parts to and from JSON strings, and
 * saves the settings. Each part type must be a class that implements IProjectUserSettingsPart.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.ProjectUserSettings
{
    public interface IProjectUserSettingsManager
    {
        void SaveSettings();

        TPart GetPart<TPart>(IProject project) where TPart : class, IProjectUserSettingsPart;
        string SerializePart<TPart>(TPart part) where TPart : class, IProjectUserSettingsPart;
        TPart DeserializePart<TPart>(string json) where TPart : class, IProjectUserSettingsPart;
    }
}
