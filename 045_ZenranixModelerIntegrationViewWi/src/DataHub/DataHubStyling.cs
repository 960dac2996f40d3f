/*
 * Registers a global Eto style so every DataHubServiceDropDown is 42 units tall. On WPF it also
 * gets a style from the shared XAML dictionary, plus a light background and a matching border.
 * Init freezes the one brush that all these drop-downs share.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using Eto.Forms;
using Eto.Wpf;
using Eto.Wpf.Forms.Controls;
using Zenranix.Modeler.Controls.DropDowns;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Integration.View.Windows.DataHub
{
	[StylesInitializer]
	public static class DataHubStyling
	{
		/// <summary>
		/// One brush, converted once from the theme's light background, is shared by every styled
		/// drop-down.
		/// </summary>
		private static readonly Brush lightBackgroundBrush = WpfConversions.ToWpfBrush(
			ColorScheme.Background.Light,
			null);

		public static void Init()
		{
			lightBackgroundBrush.Freeze(); //Freeze to avoid (performance) warning
			Eto.Style.Add(null, (DataHubServiceDropDown serviceCardDropDown) => {
				serviceCardDropDown.Height = 42;
				if (serviceCardDropDown.ControlObject is EtoComboBox controlObject) {
					// A new ResourceDictionary is loaded from the same XAML each time a drop-down
					// is styled.
					string targetAssembly = AssemblyName.GetAssemblyName(Assembly.GetExecutingAssembly().Location).Name;
					var resourceDict = new ResourceDictionary() {
						Source = new System.Uri($"/{targetAssembly};component/WpfStyles/DataHubServiceDropDown.xaml", System.UriKind.RelativeOrAbsolute)
					};

					controlObject.Style = (Style)resourceDict["DataHubServiceDropDownStyle"];
					controlObject.Background = lightBackgroundBrush;
					// Using the background brush for the border makes the border blend into the
					// control.
					controlObject.BorderBrush = lightBackgroundBrush;
				}
			});
		}
	}
}
