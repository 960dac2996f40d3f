/*
 * Lays out one row of the properties window, with the property's name label first and then the
 * editor control built for its kind. Visibility and the label's text and tooltip are bound to the
 * view model, which becomes the row's DataContext.
 */
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.Controls.Labels;


namespace Zenranix.Modeler.Core.View.ToolWindows
{
	internal class PropertiesPropertyView : StackLayout
	{
		/// <summary>
		/// The items are created before DataContext is set, and their bindings resolve through this
		/// DataContext afterwards.
		/// </summary>
		public PropertiesPropertyView(PropertiesPropertyViewModel viewModel) :
			base(CreateItems(viewModel).ToArray())
		{
			DataContext = viewModel;
			Style = "PropertiesPropertyLayoutStyle";
			this.BindDataContext(propertyView => propertyView.Visible, (PropertiesPropertyViewModel vm) => vm.IsVisible);
		}

		private static IEnumerable<StackLayoutItem> CreateItems(PropertiesPropertyViewModel viewModel)
		{
			var nameLabel = new TrimmingLabel {Style = "PropertiesPropertyLabelStyle"};
			// The label shows the localized name and uses the same text as its tooltip, so a
			// trimmed name can still be read in full.
			nameLabel.TextBinding.BindDataContext((PropertiesPropertyViewModel vm) => vm.Name.LocalizedValue, DualBindingMode.OneWay);
			nameLabel.BindDataContext(l => l.ToolTip, (PropertiesPropertyViewModel vm) => vm.Name.LocalizedValue);
			yield return new StackLayoutItem(nameLabel, VerticalAlignment.Top);

			yield return PropertiesPropertyViewFactory.CreateView(viewModel);
		}
	}
}
