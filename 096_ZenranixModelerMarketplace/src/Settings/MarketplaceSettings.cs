/*
 * Builds every marketplace setting once, at construction, from the Studio Pro configuration and
 * the IDE settings reader. The target services environment picks a one-letter suffix that selects
 * environment-specific keys, so for Acceptance MarketplaceUrl is read from the key
 * "MarketplaceUrlA". When there is no environment or a key is missing, both package and
 * marketplace URLs fall back to UnavailableUrl. The two in-IDE URLs are derived from
 * MarketplaceUrl.
 */
using System;
using System.ComponentModel.Composition;
using Zenranix.StudioPro.ExtensionsAPI;
using Zenranix.StudioPro.ExtensionsAPI.Services;

namespace Zenranix.Modeler.Marketplace.Settings;

[Export(typeof(IMarketplaceSettings))]
public class MarketplaceSettings : IMarketplaceSettings
{
    private const string UnavailableUrl = "https://none";

    public string AppStorePackages { get; }
    public string MarketplaceInIDEComponentUrl { get; }
    public string MarketplaceInIDELoginUrl { get; }
    public string MarketplaceUrl { get; }
    public string IDEVersion { get; }
    public string LatestSupportedLegacyVersion { get; }
    public string EarliestSupportedLegacyVersion { get; }
    public string IDEMarketplaceRequestGUID { get; }
    public string APIVersion { get; }

    [ImportingConstructor]
    public MarketplaceSettings(IConfigurationService configurationService,
        IIDESettingsReader newMarketplaceInIdeSettingsReader)
    {
        var configuration = configurationService.Configuration;

        IDEVersion = configuration.ZenranixVersion;
        // A new GUID for each instance, giving the form IDE~<guid>~v<IDE version>.
        IDEMarketplaceRequestGUID = $"IDE~{Guid.NewGuid()}~v{IDEVersion}";
        LatestSupportedLegacyVersion = configuration.LatestSupportedLegacyZenranixVersion;
        EarliestSupportedLegacyVersion = configuration.EarliestSupportedLegacyZenranixVersion;

        var environmentSuffix = GetServicesEnvironmentSuffix(configuration.TargetServices);
        // APIVersion does not depend on the environment and is empty when the key is missing.
        APIVersion = newMarketplaceInIdeSettingsReader["MarketplaceAPIVersion"] ?? string.Empty;

        AppStorePackages = string.IsNullOrEmpty(environmentSuffix)
            ? UnavailableUrl
            : newMarketplaceInIdeSettingsReader["AppStorePackages" + environmentSuffix] ?? UnavailableUrl;

        MarketplaceUrl = string.IsNullOrEmpty(environmentSuffix)
            ? UnavailableUrl
            : newMarketplaceInIdeSettingsReader["MarketplaceUrl" + environmentSuffix] ?? UnavailableUrl;

        // The suffixes are appended verbatim, so these follow whatever MarketplaceUrl holds,
        // UnavailableUrl included.
        MarketplaceInIDEComponentUrl = MarketplaceUrl + "/link/idecomponent";
        MarketplaceInIDELoginUrl = MarketplaceUrl + "/marketplaceinide/login";
    }

    /// <summary>
    /// None maps to an empty suffix, which the constructor treats as having no services; an
    /// unlisted enum value throws ArgumentOutOfRangeException and aborts construction.
    /// </summary>
    private static string GetServicesEnvironmentSuffix(ServicesEnvironment env)
    {
        return env switch
        {
            ServicesEnvironment.Production => "P",
            ServicesEnvironment.Acceptance => "A",
            ServicesEnvironment.Test => "T",
            ServicesEnvironment.None => "",
            _ => throw new ArgumentOutOfRangeException(nameof(env), "Unknown environment provided.")
        };
    }
}
