/*
 * Key lookup into IDE settings; null means the key is absent.
 */
namespace Zenranix.Modeler.Marketplace.Settings;

public interface IIDESettingsReader
{
    public string? this[string key] { get; }
}
