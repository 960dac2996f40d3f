/*
 * Reads appSettings entries from the .NET configuration file by key, for MarketplaceSettings.
 */
using System.Collections.Specialized;
using System.ComponentModel.Composition;
using System.Configuration;

namespace Zenranix.Modeler.Marketplace.Settings;

[Export(typeof(IIDESettingsReader))]
public class IDESettingsReader : IIDESettingsReader
{
    readonly NameValueCollection AppSettings = ConfigurationManager.AppSettings;

    [ImportingConstructor]
    public IDESettingsReader()
    {
    }

    /// <summary>
    /// The ! only silences the nullable warning; a missing key still yields null, which callers
    /// handle with ??.
    /// </summary>
    public string this[string key] => this.AppSettings[key]!;
}
