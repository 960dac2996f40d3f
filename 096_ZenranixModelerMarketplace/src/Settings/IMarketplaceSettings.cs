/*
 * Read-only marketplace endpoints, IDE version data and a request identifier, computed once by
 * MarketplaceSettings and shared through MEF with consumers such as HttpUtils.
 */
using System.ComponentModel.Composition;
using Zenranix.Modeler.Marketplace.Settings;
using Zenranix.StudioPro.ExtensionsAPI;
using Zenranix.StudioPro.ExtensionsAPI.Services;

namespace Zenranix.Modeler.Marketplace.Settings;

public interface IMarketplaceSettings
{
    public string AppStorePackages { get; }
    public string MarketplaceUrl { get; }
    public string MarketplaceInIDEComponentUrl { get; }
    public string MarketplaceInIDELoginUrl { get; }
    public string IDEVersion { get; }
    public string LatestSupportedLegacyVersion { get; }
    public string EarliestSupportedLegacyVersion { get; }
    /// <summary>
    /// A per-instance identifier that also embeds the IDE version.
    /// </summary>
    public string IDEMarketplaceRequestGUID { get; }
    public string APIVersion { get; }
}
