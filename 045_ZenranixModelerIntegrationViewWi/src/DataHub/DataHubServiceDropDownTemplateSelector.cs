/*
 * Chooses between two templates assigned in XAML by walking up the visual tree from an item's
 * container. Items hosted in a ComboBoxItem are in the open list and get ListItemTemplate. The
 * closed box's selection view gets SelectedTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Eto.Wpf.Forms.Controls;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.View.Windows.DataHub
{
	[UsedImplicitly]
	public class DataHubServiceDropDownTemplateSelector : DataTemplateSelector
	{
		[UsedImplicitly]
		public DataTemplate SelectedTemplate { get; set; }
		[UsedImplicitly]
		public DataTemplate ListItemTemplate { get; set; }

		public override DataTemplate SelectTemplate(object serviceModel, DependencyObject container)
		{
			var parentObject = container;
			// The walk stops at the first ComboBoxItem or EtoComboBox ancestor. If neither exists,
			// it ends at null and SelectedTemplate is returned.
			while (parentObject != null &&
				   !(parentObject is ComboBoxItem) &&
				   !(parentObject is EtoComboBox))
			{
				parentObject = VisualTreeHelper.GetParent(parentObject);
			}

			var isListItem = parentObject is ComboBoxItem;
			return isListItem ? ListItemTemplate : SelectedTemplate;
		}
	}
}
