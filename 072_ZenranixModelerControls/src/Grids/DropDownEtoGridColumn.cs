/*
 * Builds a grid column that lets each row pick one of a fixed set of allowed values from a
 * drop-down. The constructor turns each key/value pair into a ListItem whose text and key are the
 * key, with the value stored in Tag. When a row is shown, its value is matched against those tags
 * to select an item. When the user picks an item, its tag is cast back to TCol and passed to the
 * setter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.Controls.Grids
{
    public class DropDownEtoGridColumn<TObj, TCol> : EtoGridColumn<TObj, TCol>
    {
        private readonly List<ListItem> availableItems;

        public DropDownEtoGridColumn(
            EtoGridConfig<TObj> container, 
            string caption, 
            int width, 
            Utility.KeyValueList<TCol> allowedValues, 
            Func<TObj, TCol> getter) 
            : base(container, caption, width, getter)
        {
            availableItems = new List<ListItem>();
            // Items keep the enumeration order of allowedValues, and that is the order the
            // drop-down shows them in.
            foreach (var (key, value) in allowedValues)
            {
                availableItems.Add(new ListItem { Text = key, Key = key, Tag = value });
            }
        }
        
        protected override SortableEtoGridColumn CreateColumn()
        {
            var valueBinding = Binding.Delegate((TObj obj) => GetValue(obj), SetValue);
            // Every row's drop-down is bound to this same list instance, so the choices are
            // identical for all rows.
            var availableItemsBinding = Binding.Delegate((TObj _) => (IEnumerable<object>)availableItems);
            var dropDownCell = new DropDownCell(valueBinding, availableItemsBinding, IsEditable);

            return new SortableEtoGridColumn
            {
                DataCell = dropDownCell,
                Editable = _setter != null
            };
        }

        private void SetValue(TObj obj, object value)
        {
            // Null means no item is selected, for example after GetValue found no match. Returning
            // here leaves the row's value unchanged.
            if (value == null)
            {
                return;
            }
            // Values reach this point only as ListItems from availableItems, so Tag holds one of
            // the allowed TCol values.
            _setter?.Invoke(obj, (TCol)((ListItem)value).Tag);
        }

        /// <summary>
        /// Returns null when the row's value matches no allowed value; throws when it matches more than one.
        /// Every row value must appear at most once among allowedValues.
        /// </summary>
        private object GetValue(TObj obj)
        {
            var value = getter(obj);
            // object.Equals compares with the value's own Equals override. Boxed value types
            // therefore match by content, not by reference.
            return availableItems.SingleOrDefault(item => Equals((TCol)item.Tag, value));
        }

        private class DropDownCell : CustomCellWithState<TObj>
        {
            private readonly IndirectBinding<object> selectedValueBinding;
            private readonly IndirectBinding<IEnumerable<object>> availableItemsBinding;
            
            public DropDownCell(IndirectBinding<object> selectedValueBinding, IndirectBinding<IEnumerable<object>> availableItemsBinding, Func<TObj, bool> isEnabled) : base(isEnabled)
            {
                this.selectedValueBinding = selectedValueBinding;
                this.availableItemsBinding = availableItemsBinding;
            }

            protected override Control OnCreateCell(CellEventArgs args)
            {
                // Text and key both resolve to the allowed-value key. The bindings read ListItem
                // members directly, so the data store must hold ListItems.
                var dropDown = new DropDown
                {
                    ShowBorder = false,
                    ItemTextBinding = Binding.Delegate((ListItem item)=>item.Text, null, null, null),
                    ItemKeyBinding = Binding.Delegate((ListItem item) => item.Key, null, null, null)
                };
                dropDown.BindDataContext(c => c.DataStore, availableItemsBinding);
                
                // The selected value reads through GetValue and writes through SetValue, so
                // selection and the row value stay linked.
                dropDown.SelectedValueBinding.BindDataContext(selectedValueBinding);
                
                return dropDown;
            }
        }
    }
}
