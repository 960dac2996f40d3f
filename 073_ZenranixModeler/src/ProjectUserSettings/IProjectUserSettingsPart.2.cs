/*
 * A settings part that reports its Type.
 */
using System;

namespace Zenranix.Modeler.ProjectUserSettings
{
    public interface IProjectUserSettingsPart
    {
        Type Type { get; }
    }
}
