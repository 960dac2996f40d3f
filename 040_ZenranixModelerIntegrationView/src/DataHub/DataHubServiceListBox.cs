/*
 * Shows the list of data hub services in a vertically scrolling panel, stacked under a loading
 * spinner and a message area. The spinner, the message and the service list each bind their
 * visibility one-way to flags on an IDataHubServiceListViewModel, which is expected to come from
 * the inherited DataContext. The service controls are not bound: UpdateServices rebuilds them from
 * the view model's ServiceViewModels on the UI thread.
 */
using Eto.Forms;
using Zenranix.Modeler.Controls.Containers;
using Zenranix.Modeler.Controls.Messages;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Integration.View.DataHub
{
	internal class DataHubServiceListBox : Scrollable
	{
		private readonly IDataHubServiceListViewModel viewModel;
		private readonly IDataHubDragDropHandler dragDropHandler;
		private StackLayout servicesLayout;

		public DataHubServiceListBox(IDataHubServiceListViewModel viewModel, IDataHubDragDropHandler dragDropHandler)
		{
			// Fields are assigned before Content is built because CreateMessage and UpdateServices
			// read them.
			this.viewModel = viewModel;
			this.dragDropHandler = dragDropHandler;
			Style = "ScrollableVerticalOnly";

			Content = new StackLayout
			{
				Style = "DataHubContentStyle",
				Items =
				{
					new StackLayoutItem(CreateSpinner(), HorizontalAlignment.Center),
					CreateMessage(),
					CreateServices()
				}
			};
		}

		private static Panel CreateSpinner()
		{
			var panel = new Panel { Style = "DataHubSpinnerStyle", Content = new Spinner() };

			panel.BindDataContext(p => p.Visible, (IDataHubServiceListViewModel vm) => vm.IsLoading, DualBindingMode.OneWay);

			return panel;
		}

		// Create a control that displays a message to the user.
		private Control CreateMessage()
		{

			var control = new RichTextMessageControl(viewModel.MessageViewModel);
			var panel = new Panel { Content = control };

			panel.BindDataContext(c => c.Visible, (IDataHubServiceListViewModel vm) => vm.IsMessageVisible, DualBindingMode.OneWay);

			return panel;
		}

		private Control CreateServices()
		{
			// Kept in a field so UpdateServices can refill it later; it starts empty.
			servicesLayout = new StackLayout { Style = "DataHubContentStyle" };

			servicesLayout.BindDataContext(
				c => c.Visible, 
				(IDataHubServiceListViewModel vm) => vm.IsServiceListVisible,
				DualBindingMode.OneWay);

			servicesLayout.SizeChanged += (_, __) =>
			{
				// Work around an issue with "vertical-only" scrollable panel, where the given height is not respected
				// Also see https://github.com/picoe/Eto/wiki/F.A.Q#why-are-scrollable-containers-not-working-vertically-in-wpf
				UpdateScrollSizes();
			};

			return servicesLayout;
		}

		public void UpdateServices()
		{
			// Invoke marshals the rebuild onto the UI thread, so callers on background threads can
			// use this method.
			Application.Instance.Invoke(() =>
			{
				// Resets the scroll to the top before the old controls are removed.
				ScrollPosition = default; // Will be overridden by the effect of selecting accordion items
				// Layout is suspended so adding many items triggers one relayout at ResumeLayout,
				// not one per item.
				servicesLayout.SuspendLayout();
				servicesLayout.Items.Clear();

				// A null list leaves the panel empty after the Clear above.
				if (viewModel.ServiceViewModels != null)
					foreach (var serviceViewModel in viewModel.ServiceViewModels)
					{
						var control = new DataHubServiceControl(serviceViewModel, dragDropHandler);

						servicesLayout.Items.Add(control);
						// Every service is followed by a border, so three services give six items
						// and the last item is a border.
						servicesLayout.Items.Add(new HorizontalBorder());
					}

				servicesLayout.ResumeLayout();
			});
		}
	}
}
