/*
 * Tests how MarketplaceSettings derives addresses and versions. A mocked configuration service
 * supplies the IDE version, the legacy version range and the target services environment. An
 * IIDESettingsReader supplies the per-environment settings; by default this is the real
 * IDESettingsReader, reading the test app configuration. Production yields every address plus a
 * request id. Missing settings and the None environment fall back to the unavailable address, and
 * an undefined environment value is rejected when the settings are constructed.
 */
using Moq;
using Xunit;
using Zenranix.Modeler.Marketplace.Settings;
using Zenranix.StudioPro.ExtensionsAPI;
using Zenranix.StudioPro.ExtensionsAPI.Services;

namespace Zenranix.Modeler.Marketplace.Tests;

public class MarketplaceSettingsTests
{
    /// <summary>
    /// Pass a mock reader to observe which keys are read; otherwise the real reader supplies the
    /// configured values.
    /// </summary>
    private static MarketplaceSettings Settings(ServicesEnvironment environment, IIDESettingsReader reader = null)
    {
        var configuration = new Mock<IConfiguration>();
        configuration.Setup(c => c.ZenranixVersion).Returns("10.6.0");
        configuration.Setup(c => c.LatestSupportedLegacyZenranixVersion).Returns("9.24.0");
        configuration.Setup(c => c.EarliestSupportedLegacyZenranixVersion).Returns("9.0.0");
        configuration.Setup(c => c.TargetServices).Returns(environment);
        var configurationService = new Mock<IConfigurationService>();
        configurationService.Setup(s => s.Configuration).Returns(configuration.Object);
        return new MarketplaceSettings(configurationService.Object, reader ?? new IDESettingsReader());
    }

    [Fact]
    public void SettingsOfTheTargetEnvironmentAreReadFromTheAppConfiguration()
    {
        var settings = Settings(ServicesEnvironment.Production);

        Assert.Equal("https://marketplace.test.invalid", settings.MarketplaceUrl);
        Assert.Equal("https://packages.test.invalid", settings.AppStorePackages);
        Assert.Equal("https://marketplace.test.invalid/link/idecomponent", settings.MarketplaceInIDEComponentUrl);
        Assert.Equal("https://marketplace.test.invalid/marketplaceinide/login", settings.MarketplaceInIDELoginUrl);
        Assert.Equal("v2", settings.APIVersion);
        Assert.Equal(("10.6.0", "9.24.0", "9.0.0"), (settings.IDEVersion, settings.LatestSupportedLegacyVersion, settings.EarliestSupportedLegacyVersion));
        // The request id is IDE~, then a 36-character lower-case hyphenated GUID, then ~v and the
        // IDE version.
        Assert.Matches("^IDE~[0-9a-f-]{36}~v10.6.0$", settings.IDEMarketplaceRequestGUID);
    }

    [Fact]
    public void MissingSettingsAndNoEnvironmentFallBackToTheUnavailableAddress()
    {
        // The Test environment has a marketplace address but no package address.
        var test = Settings(ServicesEnvironment.Test);
        Assert.Equal("https://marketplace-test.test.invalid", test.MarketplaceUrl);
        Assert.Equal("https://none", test.AppStorePackages);

        // Without an environment the settings are not even read.
        var reader = new Mock<IIDESettingsReader>();
        var none = Settings(ServicesEnvironment.None, reader.Object);
        Assert.Equal(("https://none", "https://none"), (none.MarketplaceUrl, none.AppStorePackages));
        // Derived addresses are still built on the fallback: the component path is appended to it.
        Assert.Equal("https://none/link/idecomponent", none.MarketplaceInIDEComponentUrl);
        Assert.Equal(string.Empty, none.APIVersion);
        // Any key read other than MarketplaceAPIVersion fails this verification, so None leaves
        // the address settings unread.
        reader.Verify(r => r[It.Is<string>(key => key != "MarketplaceAPIVersion")], Times.Never);

        // 99 is no defined ServicesEnvironment, so construction throws
        // ArgumentOutOfRangeException.
        Assert.Throws<ArgumentOutOfRangeException>(() => Settings((ServicesEnvironment)99));
    }
}
