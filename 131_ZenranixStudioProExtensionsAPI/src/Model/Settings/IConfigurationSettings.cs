/*
 * Project settings part that holds the list of configurations, read through GetConfigurations and
 * changed by add, remove or insert at an index.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Settings;

using System.Collections.Generic;
using Zenranix.StudioPro.ExtensionsAPI.Model;

public interface IConfigurationSettings : IProjectSettingsPart, IElement, IStructure
{
    IReadOnlyList<IConfiguration> GetConfigurations();
    void AddConfiguration(IConfiguration configuration);
    void RemoveConfiguration(IConfiguration configuration);
    void InsertConfiguration(int index, IConfiguration configuration);
}
