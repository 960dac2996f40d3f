/*
 * Each project user-settings part exposes a Type value.
 */
using System;

namespace Zenranix.Modeler.ProjectUserSettings;

public interface IProjectUserSettingsPart
{
    Type Type { get; }
}
