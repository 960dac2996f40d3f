/*
 * Runs a modal OK/Cancel dialog with one dropdown inside the constructor and tracks the choice in
 * SelectedItem, so the value is final once construction returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;

namespace Zenranix.BusinessEvents.SyviNor.EtoComponents {
    public class DropdownPickerModal<T> {
        public T SelectedItem { get; private set; }

        public DropdownPickerModal(Control owner, string title, IEnumerable<(T id, string name)> options, Func<T, bool> onOke) {
            // An empty option list leaves default(T) here.
            SelectedItem = options.FirstOrDefault().id;

            var dropdown = AddEditControls.CreateDropDown(options, newSelected => {
                SelectedItem = newSelected;
            });

            // onOke receives the current selection, and returning false keeps the dialog open.
            DialogBuilder.ShowOkCancelDialog(owner, title, [dropdown], () => onOke(SelectedItem));
        }
    }
}
