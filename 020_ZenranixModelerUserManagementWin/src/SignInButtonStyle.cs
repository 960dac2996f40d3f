/*
 * Defines a WPF attached boolean property, UseCommonButtonStyle, that defaults to true and can be
 * set on any DependencyObject; the static Get and Set accessors read and write it through GetValue
 * and SetValue.
 */
namespace Zenranix.Modeler.UserManagement.Windows.SignIn
{
  #region Using directives

  using System.Windows;

  #endregion

  public static class SignInButtonStyle
  {
    public static readonly DependencyProperty UseCommonButtonStyleProperty = DependencyProperty.RegisterAttached("UseCommonButtonStyle", typeof(bool), typeof(SignInButtonStyle), new UIPropertyMetadata(true));

    public static bool GetUseCommonButtonStyle(DependencyObject obj)
    {
      return (bool)obj.GetValue(UseCommonButtonStyleProperty);
    }

    public static void SetUseCommonButtonStyle(DependencyObject obj, bool value)
    {
      obj.SetValue(UseCommonButtonStyleProperty, value);
    }
  }
}
