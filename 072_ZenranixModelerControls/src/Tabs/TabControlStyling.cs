/*
 * Registers tab styles: on Windows only, every TabControl gets the theme's tab page background,
 * and a named StackLayout style stretches its content horizontally with 8 pixels of padding.
 */
using System.Runtime;
using System.Runtime.InteropServices;
using Eto;
using Eto.Forms;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Controls.Tabs;

[StylesInitializer(StylesInitializerOrder.Lowest)]
public static class TabControlStyling
{
  /// <summary>
  /// Layouts set this name as their style to get the padding and stretching.
  /// </summary>
  public const string TAB_PAGE_LAYOUT_STYLE = "TabPageLayoutStyle";
  public const int PADDING = 8;

  public static void Init()
  {
    if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
    {
      Style.Add<TabControl>(null, tabControl => tabControl.BackgroundColor = ColorScheme.Controls.TabControl.TabPageBackground);
    }

    Style.Add<StackLayout>(TAB_PAGE_LAYOUT_STYLE, stackLayout =>
    {
      stackLayout.HorizontalContentAlignment = HorizontalAlignment.Stretch;
      stackLayout.Padding = PADDING;
    });
  }
}
