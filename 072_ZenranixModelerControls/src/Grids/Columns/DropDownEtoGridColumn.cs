/*
 * Edits a row value through a drop-down list of key/value choices, supplied either as one fixed
 * list or per row. The column builds a DropDownCell from the base getter and the wrapped setter.
 * Each time a drop-down control gets a new row as data context, the cell refills the control's
 * items and selects the entry that matches the current value. Handlers are detached during that
 * refresh so that only a user's choice reaches the setter. The column is not sortable by default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto;
using Eto.Forms;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility.Logging;
using static Zenranix.Modeler.Utility.Validate;
using ListItem = Eto.Forms.ListItem;


namespace Zenranix.Modeler.Controls.Grids.Columns
{
    public class DropDownEtoGridColumn<TObj, TCol> : EtoGridColumn<TObj, TCol>
        where TObj : class
    {
        /// <summary>
        /// Exactly one of allowedValues and getAllowedValues is set, depending on which constructor
        /// ran; CreateColumn picks the cell constructor by checking allowedValues for null.
        /// </summary>
        private readonly KeyValueList<TCol> allowedValues;
        private readonly Func<TObj, KeyValueList<TCol>> getAllowedValues;
        /// <summary>
        /// Null here makes the cell fall back to DefaultItemValueComparer.
        /// </summary>
        private readonly Func<TCol, TCol, bool> comparer;

        /// <summary>
        /// Marks the column as editing data, so the base keeps it disabled until Set supplies a
        /// setter.
        /// </summary>
        protected override bool CanEditData => true;

        public DropDownEtoGridColumn(EtoGridConfig<TObj> container, LocalizableString caption, int width, KeyValueList<TCol> allowedValues, Func<TObj, TCol> getter, Func<TCol, TCol, bool> comparer = null)
            : base(container, caption, width, getter)
        {
            this.allowedValues = allowedValues;
            this.comparer = comparer;
        }

        public DropDownEtoGridColumn(EtoGridConfig<TObj> container, LocalizableString caption, int width, Func<TObj, KeyValueList<TCol>> getAllowedValues, Func<TObj, TCol> getter, Func<TCol, TCol, bool> comparer = null)
            : base(container, caption, width, getter)
        {
            this.getAllowedValues = getAllowedValues;
            this.comparer = comparer;
        }

        protected override SortableEtoGridColumn CreateColumn()
        {
            // _setter is read now, so Set must be called before the grid column is created or the
            // cell gets a null setter; IsCellControlEnabled is passed as a method and is evaluated
            // per row.
            Cell dataCell = allowedValues != null
                ? new DropDownCell(getter, _setter, allowedValues, IsCellControlEnabled, comparer)
                : new DropDownCell(getter, _setter, getAllowedValues, IsCellControlEnabled, comparer);

            return new SortableEtoGridColumn()
            {
                DataCell = dataCell,
                Sortable = false
            };
        }

        /// <summary>
        /// Custom cell that hosts a DropDown per row, with each list item's Tag carrying the typed
        /// value behind its displayed key.
        /// </summary>
        private class DropDownCell : CustomCellWithState<TObj>
        {
            /// <summary>
            /// Overwritten by every OnCreateCell, so Dispose detaches handlers only from the most
            /// recently created drop-down.
            /// </summary>
            private Action cellEventsUnSubscriptionsAction;

            private readonly Func<TObj, TCol> getter;
            private readonly Action<TObj, TCol> setter;
            private readonly Func<TCol, TCol, bool> comparer;
            private readonly KeyValueList<TCol> items;
            private readonly Func<TObj, KeyValueList<TCol>> getItems;

            public DropDownCell(Func<TObj, TCol> getter, Action<TObj, TCol> setter, KeyValueList<TCol> items, Func<TObj, bool> isEnabled, Func<TCol, TCol, bool> comparer = null)
                : this(getter, setter, isEnabled, comparer)
            {
                this.items = items;
            }

            public DropDownCell(Func<TObj, TCol> getter, Action<TObj, TCol> setter, Func<TObj, KeyValueList<TCol>> getItems, Func<TObj, bool> isEnabled, Func<TCol, TCol, bool> comparer = null)
                : this(getter, setter, isEnabled, comparer)
            {
                this.getItems = getItems;
            }

            private DropDownCell(Func<TObj, TCol> getter, Action<TObj, TCol> setter, Func<TObj, bool> isEnabled, Func<TCol, TCol, bool> comparer = null
            ) : base(isEnabled)
            {
                this.getter = getter;
                this.setter = setter;
                // Keeps the comparer used to find which list entry matches the row's current
                // value.
                this.comparer = comparer ?? DefaultItemValueComparer;
            }

            protected override Control OnCreateCell(CellEventArgs args)
            {
                var dropDown = new DropDown
                {
                    DataStore = new ListItemCollection(),
                    ShowBorder = false
                };

                dropDown.DataContextChanged += OnDataContextChanged;
                dropDown.SelectedIndexChanged += OnSelectedIndexChanged;
                cellEventsUnSubscriptionsAction = () =>
                {
                    dropDown.DataContextChanged -= OnDataContextChanged;
                    dropDown.SelectedIndexChanged -= OnSelectedIndexChanged;
                };

                return dropDown;
            }

            /// <summary>
            /// Refills the control's items for the new row and selects the entry equal to the row's
            /// value.
            /// </summary>
            private void OnDataContextChanged(object sender, EventArgs args)
            {
                var control = (DropDown)sender;
                var item = (TObj)control.DataContext;
                if (item == null)
                {
                    // Might happen when binding the grid the the panel
                    return;
                }

                // A fixed list takes precedence; otherwise the per-row function is asked with this
                // row.
                var keyValueList = items ?? getItems(item);

                var collection = (ListItemCollection)control.DataStore;
                collection.Clear();
                collection.AddRange(GetDataStoreItems(keyValueList));

                var cellValue = getter(item);
                // Detaching first keeps the programmatic selection below from calling the setter
                // and writing the value back into the row.
                control.SelectedIndexChanged -= OnSelectedIndexChanged;
                // Clears any selection left from the previous row before the matching index is
                // applied.
                control.SelectedIndex = -1;
                control.SelectedIndex = keyValueList.IndexOf(item => comparer.Invoke(item.Value, cellValue));
                control.SelectedIndexChanged += OnSelectedIndexChanged;
            }

            private static IEnumerable<ListItem> GetDataStoreItems(KeyValueList<TCol> keyValueList)
            {
                var allowedItems = new List<ListItem>();
                // Key serves as both the shown text and the list key; Tag holds the value written
                // back on selection.
                allowedItems.AddRange(keyValueList.Select(pair => new ListItem { Text = pair.Key, Key = pair.Key, Tag = pair.Value }));
                return allowedItems;
            }

            /// <summary>
            /// Writes the chosen entry's value to the row through the column's wrapped setter,
            /// which ignores values equal to the current one.
            /// </summary>
            private void OnSelectedIndexChanged(object sender, EventArgs args)
            {
                var control = (DropDown)sender;
                // No selection means there is no value to write.
                if (control.SelectedIndex == -1)
                {
                    return;
                }

                var obj = (TObj)control.DataContext;
                var cellValue = (TCol)((ListItem)control.SelectedValue).Tag;

                setter?.Invoke(obj, cellValue);
            }

            protected override void Dispose(bool disposing)
            {
                // Guards against a second dispose running the unsubscribe again.
                if (IsDisposed)
                {
                    return;
                }

                base.Dispose(disposing);

                if (disposing)
                {
                    cellEventsUnSubscriptionsAction?.Invoke();
                    cellEventsUnSubscriptionsAction = null;
                }
            }

            /// <summary>
            /// Uses the value's own ToString, not the key text shown in the list.
            /// </summary>
            protected override string GetDisplayValue(TObj item)
            {
                var objValue = getter(item);
                return objValue == null ? null : objValue.ToString();
            }

            /// <summary>
            /// Two nulls are equal, one null is not. For value types the reference check fails
            /// because both values are boxed separately, so Equals decides: for example, 3 and 3 as
            /// int reach Equals and return true.
            /// </summary>
            private static bool DefaultItemValueComparer(TCol value1, TCol value2)
            {
                if ((object)value1 == (object)value2)
                {
                    return true;
                }

                if (value1 == null || value2 == null)
                {
                    return false;
                }

                return value1.Equals(value2);
            }
        }
    }
}
