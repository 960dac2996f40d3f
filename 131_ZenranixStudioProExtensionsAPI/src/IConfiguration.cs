using System.Globalization;

namespace Zenranix.StudioPro.ExtensionsAPI;

/// <summary>
/// The configuration of the running IDE. Implemented by the IDE, handed out by IConfigurationService.
/// </summary>
public interface IConfiguration
{
    ThemeSupport Theme { get; }
    ServicesEnvironment TargetServices { get; }
    string ZenranixVersion { get; }
    string LatestSupportedLegacyZenranixVersion { get; }
    string EarliestSupportedLegacyZenranixVersion { get; }
    CultureInfo CurrentLanguage { get; }
}
