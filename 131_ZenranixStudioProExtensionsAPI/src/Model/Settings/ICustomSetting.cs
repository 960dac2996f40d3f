/*
 * A free-form name and value pair stored in a configuration.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Settings;

using Zenranix.StudioPro.ExtensionsAPI.Model;

public interface ICustomSetting : IElement, IStructure
{
    string Name { get; set; }
    string Value { get; set; }
}
