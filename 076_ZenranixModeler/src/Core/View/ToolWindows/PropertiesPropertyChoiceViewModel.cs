/*
 * Backs a drop-down choice property whose list items pair each allowed value, kept in Tag, with
 * its caption. Choosing an item writes its Tag to Value, which commits at once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Properties;


namespace Zenranix.Modeler.Core.View.ToolWindows
{
	internal class PropertiesPropertyChoiceViewModel : PropertiesPropertyViewModel<object>
	{
		private readonly ObservableCollection<ListItem> dataSource;
		private ListItem selectedValue;

		public IEnumerable<ListItem> DataSource => this.dataSource;

		/// <summary>
		/// Specifies that the drop-down list box control allows typing besides selecting from the dropdown.
		/// </summary>
		public bool AllowTyping { get; }

		public ListItem SelectedValue
		{
			// Until an item is chosen, the getter falls back to the first item whose Tag equals
			// Value. Null matches null, so a null Value still finds an item with a null Tag.
			get => this.selectedValue ?? this.dataSource.FirstOrDefault(item =>
			{
				return (item.Tag == null && Value == null) || (item.Tag != null && item.Tag.Equals(Value));
			});

			[UsedImplicitly]
			set
			{
				// Value is written only when SetField reports a change, so re-selecting the same
				// item does not commit again.
				if (SetField(ref this.selectedValue, value))
				{
					Value = value?.Tag;
				}
			}
		}

		public PropertiesPropertyChoiceViewModel(IPropertyContext propertyContext) :
			base(propertyContext, commitOnValueChanged: true)
		{

			if (!(propertyContext.PropertyInfo.ViewState is ChoicePropertyViewState viewState))
			{
				throw new InvalidOperationException();
			}
			AllowTyping = viewState.AllowTyping;
			// Items follow the order of AllowedValues, and each caption comes from the view
			// state's GetCaption.
			this.dataSource = new ObservableCollection<ListItem>(viewState.AllowedValues.Select(v => new ListItem { Tag = v, Text = viewState.GetCaption(v) }));
		}
	}
}
