namespace Zenranix.StudioPro.ExtensionsAPI.Model.Settings;

/// <summary>
/// One part of the project settings (configurations, runtime, certificates...).
/// </summary>
public interface IProjectSettingsPart : IElement
{
}
