/*
 * Base view model for one dockable window, holding its icon, title and active and selected flags.
 * Each of these setters goes through the ViewModel base's SetField. Content is a plain property
 * that is set without SetField.
 */
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Core.Gui;

namespace Zenranix.Modeler.Core.View.MainWindow
{
	public abstract class DockableWindowViewModel : ViewModel, IDockableWindowViewModel
	{
		private Image icon;
		private bool isActive;
		private bool isSelected;
		private string title;

		public Image Icon
		{
			[UsedImplicitly]
			get => icon;
			set => SetField(ref icon, value);
		}

		public bool IsActive
		{
			get => isActive;
			set => SetField(ref isActive, value);
		}

		public bool IsSelected
		{
			get => isSelected;
			set => SetField(ref isSelected, value);
		}

		public virtual string Title
		{
			get => title;
			set => SetField(ref title, value);
		}

		public IDockableWindowContent Content { get; set; }
	}
}
