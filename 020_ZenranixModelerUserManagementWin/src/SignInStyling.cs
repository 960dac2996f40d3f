/*
 * Registers named Eto styles for the sign-in flow's buttons and link, backed by WPF resources that
 * are merged in first. Init must run before widgets use these style names. It merges the resource
 * dictionaries, then adds three button styles and one link style. The button styles share
 * ApplySignInButtonStyle for a fixed size, a text color and the WPF style SignInFlowButton. The
 * link style recolors the hyperlink once loading completes, and the work-offline variant also
 * clears the UseCommonButtonStyle attached property on the native control.
 */
namespace Zenranix.Modeler.UserManagement.Windows.SignIn
{
  #region Using directives

  using System.Windows.Controls;
  using System.Windows.Documents;

  using Eto;
  using Eto.Drawing;
  using Eto.Forms;
  using Eto.Wpf;
  using Eto.Wpf.Forms.Controls;

  using Zenranix.Modeler.Theming.Windows;

  #endregion

  public static class SignInStyling
  {
    #region Constants

    private const int SIGN_IN_BUTTON_HEIGHT = 39;
    private const int SIGN_IN_BUTTON_WIDTH = 360;
    /// <summary>
    /// With the 360 pixel full width this gives 360 / 2 - 8 = 172, so two half-width buttons and
    /// their padding add up to 360.
    /// </summary>
    private const int SIGN_IN_BUTTON_HALF_WIDTH = (SIGN_IN_BUTTON_WIDTH / 2) - 8; // The 8 pixels are for padding

    #endregion

    private static readonly Color signInButtonTextColor = Color.Parse("#FFFFFF");
    private static readonly Color workOfflineButtonTextColor = Color.Parse("#0098EC");

    private static readonly Color signInLinkColor = Color.Parse("#0091FF");
    /// <summary>
    /// Converted once and shared by every style that CreateLinkStyle builds.
    /// </summary>
    private static readonly System.Windows.Media.Brush signInLinkColorBrush = signInLinkColor.ToWpfBrush();

    public static void Init()
    {
      InitResourceDictionaries();

      Style.Add<ButtonHandler>("SignInFlowButtonStyle", button =>
      {
        ApplySignInButtonStyle(button, SIGN_IN_BUTTON_WIDTH, signInButtonTextColor);
      });

      Style.Add<ButtonHandler>("SignInFlowHalfWidthButtonStyle", button =>
      {
        ApplySignInButtonStyle(button, SIGN_IN_BUTTON_HALF_WIDTH, signInButtonTextColor);
      });

      Style.Add<ButtonHandler>("SignInWorkOfflineButtonStyle", button =>
      {
        SignInButtonStyle.SetUseCommonButtonStyle(button.Control, false);
        ApplySignInButtonStyle(button, SIGN_IN_BUTTON_HALF_WIDTH, workOfflineButtonTextColor);
      });

      Style.Add<LinkButton>("AdditionalInfoLinkStyle", linkButton =>
      {
        var handler = (LinkButtonHandler)linkButton.Handler;

        // The hyperlink's style is assigned only when LoadComplete fires, not when the style is
        // applied, and each firing builds a new WPF Style instance.
        linkButton.LoadComplete += (sender, args) =>
        {
          handler.Hyperlink.Style = CreateLinkStyle();
        };
      });
    }
    /// <summary>
    /// Initializes the resource dictionary.
    /// WpfStyles - Join the resource dictionary with the other dictionaries containing WPF styles in the AS modeler
    /// SignInButtonStyle - Join the resource dictionary with the other dictionaries containing the visual templates for WPF components in the theming module
    /// </summary>
    private static void InitResourceDictionaries()
    {
      Styling.AddResourceDictionary("Zenranix.Modeler.UserManagement.Windows", "WpfStyles", "SignInButtonStyle");
    }

    private static System.Windows.Style CreateLinkStyle()
    {
      // Sets the link text to the shared blue brush and replaces the hyperlink's text decorations
      // with an empty collection, which removes the default underline.
      var style = new System.Windows.Style(typeof(Hyperlink))
      {
        Setters =
        {
          new System.Windows.Setter(TextElement.ForegroundProperty, signInLinkColorBrush),
          new System.Windows.Setter(Inline.TextDecorationsProperty, new System.Windows.TextDecorationCollection())
        }
      };

      return style;
    }

    private static void ApplySignInButtonStyle(ButtonHandler button, int width, Color textColor)
    {
      button.Widget.Size = new Size(width, SIGN_IN_BUTTON_HEIGHT);
      button.TextColor = textColor;
      Styling.ApplyWpfStyle(button.Control, "SignInFlowButton");
    }
  }
}
