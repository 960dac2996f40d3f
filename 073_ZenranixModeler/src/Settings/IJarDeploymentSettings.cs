/*
 * Settings part that holds a mutable list of JAR locations to exclude.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Settings.JarDeployment;

namespace Zenranix.Modeler.Settings
{
    public interface IJarDeploymentSettings : IProjectSettingsPart
    {
        IList<JarLocationBase> Exclusions { get; }
    }
}
