/*
 * Holds a combo box's item sequence, fixed at construction, and its selected value, which notifies
 * listeners when it changes.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.ToolBar.ViewModels
{
    public class ComboBoxViewModel : ToolBarItemViewModel
    {
        private LocalizableString selectedValue;

        public LocalizableString SelectedValue
        {
            get => selectedValue;
            set => SetField(ref selectedValue, value);
        }

        /// <summary>
        /// Items has no setter and keeps the sequence passed to the constructor.
        /// </summary>
        public IEnumerable<LocalizableString> Items { get; }

        public ComboBoxViewModel(LocalizableString selectedValue, IEnumerable<LocalizableString> items)
        {
            SelectedValue = selectedValue;
            Items = items;
        }
    }
}
