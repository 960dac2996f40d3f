/*
 * Non-generic cell that shows up to two images and a text from a TreeGridItem's Values: slots 0
 * and 1 hold images, and slot 2 holds the label. Content is built per identifier and bound to the
 * data context, so the identifier records which images exist.
 */
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Tree
{
	public class MultiImageTextCell : CustomCell
	{
		protected override Control OnCreateCell(CellEventArgs args)
		{
			base.OnCreateCell(args);

			StackLayout imageLayout = new StackLayout
			{
				Orientation = Orientation.Horizontal,
				Height = 16,
				HorizontalContentAlignment = HorizontalAlignment.Stretch
			};

			TreeGridItem item = (TreeGridItem) args.Item;

			// Image presence is fixed from the item at creation time; a reused cell keeps that
			// layout, which is why it is part of the identifier.
			if (item.Values[0] != null)
			{
				imageLayout.Items.Add(CreateImage(0));
			}
			if (item.Values[1] != null)
			{
				Panel icon = CreateImage(1);
				// A right padding of 2 separates the second image from the label.
				icon.Padding = new Padding(0, 0, 2, 0);
				imageLayout.Items.Add(icon);
			}

			Label label = new Label();
			label.TextBinding.BindDataContext((TreeGridItem i) => (string) i.Values[2], DualBindingMode.OneWay);
			imageLayout.Items.Add(label);

			return imageLayout;
		}

		protected override string OnGetIdentifier(CellEventArgs eventArgs)
		{
			TreeGridItem item = (TreeGridItem) eventArgs.Item;
			bool hasPreIcon = item.Values[0] != null;
			bool hasIcon = item.Values[1] != null;

			return $"hasPreIcon={hasPreIcon} hasIcon={hasIcon}";
		}

		private static Panel CreateImage(int index)
		{
			Panel panel = new Panel {
				Style = "ImageWrapperPanelStyle"
			};
			ImageView imageView = new ImageView();
			// The lambda captures index, so each image view reads its own slot.
			imageView.BindDataContext<ImageView, TreeGridItem, object>(i => i.Image, tgi => tgi.Values[index], DualBindingMode.OneWay);
			panel.Content = imageView;
			return panel;
		}
	}
}
