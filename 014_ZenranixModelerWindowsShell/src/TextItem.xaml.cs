/*
 * Displays a fixed text string; AppOverviewItem uses it for separators and for the pricing, type
 * and download values.
 */
using System.Windows;
using System.Windows.Controls;
using Zenranix.Modeler.AppStore.Windows;

namespace Zenranix.Modeler.WindowsShell
{
	public partial class TextItem : UserControl
	{
		private AppStoreGuiManager guiManager;

		public TextItem(AppStoreGuiManager guiManager, string text)
		{
			InitializeComponent();

			this.guiManager = guiManager;

			txtText.Text = text;
		}
	}
}
