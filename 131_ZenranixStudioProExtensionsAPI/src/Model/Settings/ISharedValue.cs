/*
 * The shared variant of a constant's value, held as a string.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Settings;

using Zenranix.StudioPro.ExtensionsAPI.Model;

public interface ISharedValue : ISharedOrPrivateValue, IElement, IStructure
{
    string Value { get; set; }
}
