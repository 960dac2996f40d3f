/*
 * Fetches a project's user-settings part by its class type, and serializes parts to strings and
 * back.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.ProjectUserSettings;

public interface IProjectUserSettingsManager
{
    TPart GetPart<TPart>(IProject project) where TPart : class, IProjectUserSettingsPart;

    string SerializePart<TPart>(TPart part) where TPart : class, IProjectUserSettingsPart;

    TPart DeserializePart<TPart>(string json) where TPart : class, IProjectUserSettingsPart;
}
