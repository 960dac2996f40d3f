/*
 * Project document that exposes its settings parts, such as configuration and runtime settings, as
 * a read-only list.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Settings;

using System.Collections.Generic;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

[CodeGeneration(ExcludeProperties = [
    "settingsParts"
])]
public interface IProjectSettings : IProjectDocument, IAbstractUnit, IStructure
{
	IReadOnlyList<IProjectSettingsPart> GetSettingsParts();
}
