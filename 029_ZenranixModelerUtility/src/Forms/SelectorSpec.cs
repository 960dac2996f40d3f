/*
 * Edits a reference-type property through a SelectorControl. selectElement produces a new choice
 * from the current one, and showElement displays an element. When the user changes the selection,
 * the value is written through SetValue and the whole properties control is rebuilt. In
 * property-grid mode the spec uses SelectorUITypeEditor, and SelectObjectUntyped serves it without
 * the generic type.
 */
using System.Drawing.Design;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.Forms.PropertyGrid;

namespace Zenranix.Modeler.Utility.Forms
{
    using System;
    using System.Windows.Forms;

    class SelectorSpec<T> : PropertySpec<T>, ISelectorSpec
        where T : class
    {
        private readonly Func<T, Option<T>> selectElement;
        private readonly Action<T> showElement;

        public SelectorSpec(string name, Func<T, Option<T>> selectElement, Action<T> showElement)
            : base(name)
        {
            Validate.ArgumentNotNull(selectElement, "selectObject");
            this.selectElement = selectElement;
            this.showElement = showElement;
            // The default editor for the property-grid path. The EditorType setter can still
            // replace it.
            EditorType = typeof (SelectorUITypeEditor);
        }

        /// <summary>
        /// The value is written before the rebuild, so the rebuilt layout reads the new selection.
        /// </summary>
        private void selector_SelectionChanged(SelectorControl<T> selector, IPropertiesControl propertiesControl)
        {
            SetValue(selector.Selection);
            propertiesControl.RebuildContents();
        }

        private Option<T> SelectObject(T currentSelection)
        {
            return selectElement(currentSelection);
        }

        /// <summary>
        /// Selector specs have no extra fields to compare, so equivalence depends only on the base
        /// fields.
        /// </summary>
        protected override bool InnerEquals(PropertySpec<T> otherPropertySpec)
        {
            return true;
        }

        internal override Control CreateInnerControl(IPropertiesControl propertiesControl)
        {
            var selectorControl = new SelectorControl<T>(selectElement, showElement);
            return selectorControl;
        }

        /// <summary>
        /// Refreshes the selector's delegates on each update. The selection is replaced without
        /// raising events when it differs by reference, and ReadOnly is changed only when it
        /// disagrees with IsEditable.
        /// </summary>
        internal override void UpdateInnerControl(IPropertiesControl propertiesControl, Control innerControl)
        {
            var selector = (SelectorControl<T>) innerControl;
            selector.SelectionChanged += () => selector_SelectionChanged(selector, propertiesControl);
            selector.SetShowElement(showElement);
            selector.SetSelectElement(selectElement);
            var value = GetValue();
            if (!ReferenceEquals(selector.Selection, value))
            {
                selector.SetSelectionWithoutEvents(value);
            }
            // ReadOnly being equal to IsEditable means the two are out of step, for example an
            // editable spec whose control is still read-only.
            if (selector.ReadOnly == IsEditable)
            {
                selector.ReadOnly = !IsEditable;
            }
        }

        /// <summary>
        /// The argument is cast to T, so a non-null object of another type throws
        /// InvalidCastException. The Option result is mapped back to object.
        /// </summary>
        public Option<object> SelectObjectUntyped(object currentSelection)
        {
            var selectObject = SelectObject((T) currentSelection);
            return selectObject.Select(o => (object) o);
        }
    }
}
