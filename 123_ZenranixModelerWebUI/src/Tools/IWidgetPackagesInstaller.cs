using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.WebUI.Tools
{
  /// <summary>
  /// Installs the widgets detected by the widget scanner. Uses minification and special loaders
  /// to install in a performance friendly manner.
  /// </summary>
  internal interface IWidgetPackagesInstaller
  {
    /// <summary>
    /// Checksum of the detected widgets to install.
    /// </summary>
    string CalculateChecksum();
    /// <summary>
    /// Checksum stored in the given directory; when it equals CalculateChecksum no install is
    /// needed.
    /// </summary>
    string GetCurrentCheckSum(string mobileWidgetsDirectory);
    /// <summary>
    /// Installs the widgets into the given directory.
    /// </summary>
    void Install(string mobileWidgetsDirectory);
    /// <summary>
    /// Whether there are mobile widgets to install.
    /// </summary>
    bool HasMobileWidgets();
  }
}
