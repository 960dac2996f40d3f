/*
 * Nine-member enum pairing a browser with an operating system; eight members carry a
 * DescriptionAttribute display text, while Unknown carries none, so a description lookup on
 * Unknown finds no attribute.
 */
using System.ComponentModel;
using Zenranix.Common;

namespace Zenranix.Modeler.Core.View.Environments
{
    public enum WebBrowser
    {
        [Description("Chrome (macOS)")]
        ChromeMacOS,
        [Description("Chrome (Windows)")]
        ChromeWindows,
        [Description("Edge (macOS)")]
        EdgeMacOS,
        [Description("Edge (Windows)")]
        EdgeWindows,
        [Description("Firefox (macOS)")]
        FirefoxMacOS,
        [Description("Firefox (Windows)")]
        FirefoxWindows,
        [Description("Safari (macOS)")]
        SafariMacOS,
        [Description("Default (macOS)")]
        DefaultMacOS,
        Unknown
    }
}
