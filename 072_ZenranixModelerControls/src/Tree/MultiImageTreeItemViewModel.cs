using Eto.Drawing;

namespace Zenranix.Modeler.Controls.Tree
{
	/// <summary>
	/// View model for the <see cref="TreeHierarchyControl{TElement}"/>, with "other" image type.
	/// </summary>
	internal class MultiImageTreeItemViewModel : TreeItemViewModel
	{
		private Image preIcon;
		private Image icon;
		private string label;
		private bool excluded;

		public MultiImageTreeItemViewModel(Image preIcon, Image icon, string label, bool excluded, string filterText) : base(filterText)
		{
			this.preIcon = preIcon;
			this.icon = icon;
			this.label = label;
			this.excluded = excluded;
		}

		public Image PreIcon
		{
			get => preIcon;
			set => SetField(ref preIcon, value, nameof(PreIcon));
		}

		public Image Icon
		{
			get => icon;
			set => SetField(ref icon, value, nameof(Icon));
		}

		public string Label
		{
			// The parentheses are added only when reading, so the stored label stays bare. Setting
			// Label while excluded stores the text without parentheses.
			get => Excluded ? "(" + label + ")" : label;
			set => SetField(ref label, value, nameof(Label));
		}

		/// <summary>
		/// Excluded nodes will be rendered with '(' and ')' around their text.
		/// </summary>
		public bool Excluded
		{
			get => excluded;
			set
			{
				// Label changes along with Excluded, so listeners are told about Label too, but
				// only when the value actually changed.
				if (SetField(ref excluded, value, nameof(Excluded)))
				{
					OnPropertyChanged(nameof(Label));
				}
			}
		}
	}
}
