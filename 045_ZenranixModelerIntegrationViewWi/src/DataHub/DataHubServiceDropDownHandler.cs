/*
 * Forwards native selection changes to the cross-platform drop-down callback, and switches item
 * rendering to a template selector loaded from a XAML resource dictionary in the running assembly.
 * The constructor hooks the event. InitBindings is a separate call and does nothing unless the
 * widget's control object is an EtoComboBox.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Eto.Forms;
using Eto.Wpf.Forms.Controls;
using Zenranix.Modeler.Controls.DropDowns;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.Integration.View.Windows.DataHub
{
	[PlatformHandler(typeof(DataHubServiceDropDown.DataHubServiceDropDownHandler))]
	public class DataHubServiceDropDownHandler : DropDownHandler<EtoComboBox, DataHubServiceDropDown, DropDown.ICallback>,
		DataHubServiceDropDown.DataHubServiceDropDownHandler
	{
		public DataHubServiceDropDownHandler()
		{
			// Each native selection change is passed to the callback with empty event args.
			Control.SelectionChanged += (sender, e) => Callback.OnSelectedIndexChanged(Widget, EventArgs.Empty);
		}
		public void InitBindings() {
			if(Widget.ControlObject is EtoComboBox nativeCombo) {
				// The resource URI is built from the running assembly's simple name, so the XAML
				// is looked up in whichever assembly holds this handler.
				string targetAssembly = AssemblyName.GetAssemblyName(Assembly.GetExecutingAssembly().Location).Name;
				var resourceDict = new ResourceDictionary() {
					Source = new Uri($"/{targetAssembly};component/WpfStyles/DataHubServiceDropDown.xaml", UriKind.RelativeOrAbsolute)
				};
				
				Control.ItemTemplate = null; // Necessary for the template selector to work properly
				nativeCombo.ItemTemplateSelector = (DataTemplateSelector)resourceDict["DataHubServiceDropDownItemTemplate"];
			}
		}
	}
}
