/*
 * Lets a property of reference type T be chosen through a Selector control. The required
 * selectElement callback produces a selection, and the optional showElement is wrapped so that
 * showing an element also rebuilds the hosting control. Each update moves the SelectionChanged
 * handler from the previous spec to this one, sets the value without raising events and syncs
 * read-only state. A user selection writes through SetValue and then rebuilds. EditValue runs the
 * selection callback outside the control and falls back to the current value when nothing is
 * chosen.
 */
using System;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework.Properties;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework
{
	public class SelectorSpec<T> : FluentPropertySpec<T, SelectorSpec<T>>, ISelectorSpec, IPropertyEditor
		where T : class
	{
		private readonly Func<T, SelectorResult<T>> selectElement;
		[CanBeNull]
		private readonly Action<T> showElement;
		private readonly Func<T, string> customFormatFunc;
		private readonly PropertyKind? propertyKind;
		/// <summary>
		/// Refreshed on every create and update, so rebuilds after a selection or show go to the
		/// control that last hosted this spec.
		/// </summary>
		private IUIFrameworkControlInner uiFrameworkControl;

		public SelectorSpec(LocalizableString name, Func<T, SelectorResult<T>> selectElement, Action<T> showElement, Func<T, string> customFormatFunc = null, PropertyKind? propertyKind = null)
			: base(name)
		{
			// Only selectElement is checked; showElement and customFormatFunc may be null.
			Zenranix.Modeler.Utility.Validate.ArgumentNotNull(selectElement, "selectElement");
			this.selectElement = selectElement;
			this.showElement = showElement;
			this.customFormatFunc = customFormatFunc;
			this.propertyKind = propertyKind;
		}

		internal override Control CreateInnerControl(IUIFrameworkControlInner _uiFrameworkControl)
		{
			uiFrameworkControl = _uiFrameworkControl;
			return new Selector<T>(Name, selectElement, CreateShowElementAndRebuildAction(), customFormatFunc);
		}

		internal override void UpdateInnerControl(IUIFrameworkControlInner _uiFrameworkControl, Control innerControl, FormElement oldElement)
		{
			uiFrameworkControl = _uiFrameworkControl;
			Selector<T> selector = (Selector<T>)innerControl;
			if (oldElement is SelectorSpec<T> oldSpec)
			{
				// The previous spec's handler is removed before this one's is added, so a reused
				// selector reports only to the current spec.
				selector.SelectionChanged -= oldSpec.OnSelectionChanged;
			}

			selector.SetShowElement(CreateShowElementAndRebuildAction());
			selector.SetSelectElement(selectElement);
			var value = GetValue();
			// Setting without events keeps OnSelectionChanged from writing the value back and
			// rebuilding mid-update, and the handler is attached only afterwards.
			selector.SetSelectionWithoutEvents(value);
			// ReadOnly is written only when it differs from the negated IsEditable.
			if (selector.ReadOnly != !IsEditable)
			{
				selector.ReadOnly = !IsEditable;
			}

			selector.SelectionChanged += OnSelectionChanged;
		}

		protected override IPropertyViewState GetPropertyViewState()
		{
			// Kind comes from the constructor's propertyKind, so an ImageSelector kind gets the
			// image variant of the view state.
			return Kind == PropertyKind.ImageSelector ? new ImageActionButtonPropertyViewState(false, null) : new ActionButtonPropertyViewState(false);
		}

		private void OnSelectionChanged(object sender, EventArgs e)
		{
			var selector = (Selector<T>)sender;
			SetValue(selector.Selection);
			// Rebuilding after SetValue lets the other elements reflect the new selection.
			uiFrameworkControl.RebuildContents();
		}

		private SelectorResult<T> SelectObject(T currentSelection)
		{
			return selectElement.Invoke(currentSelection);
		}

		/// <summary>
		/// Without an explicit kind, the selector reports Text.
		/// </summary>
		protected override PropertyKind Kind => propertyKind ?? PropertyKind.Text;

		protected override bool InnerEquals(PropertySpec<T> spec)
		{
			// Any SelectorSpec<T> matches; the callbacks are re-applied in UpdateInnerControl
			// rather than compared.
			return true;
		}

		public SelectorResult<object> SelectObjectUntyped(object currentSelection)
		{
			// The cast throws if currentSelection is a non-null object that is not a T, and the
			// typed result is projected to object.
			return SelectObject((T)currentSelection).Select(o => (object)o);
		}

		private Action<T> CreateShowElementAndRebuildAction()
		{
			// With no showElement, the selector gets a null show action instead of a wrapper.
			return showElement == null
				? null
				: (elem =>
				{
					showElement(elem);
					uiFrameworkControl.RebuildContents();
				});
		}

		public object EditValue(IPropertyContext propertyContext)
		{
			var initialSelection = propertyContext.PropertyInfo.GetValue();
			var selectObject = SelectObjectUntyped(initialSelection);
		
			// When the selection yields no value, GetValue supplies the current value, so
			// cancelling keeps it.
			return selectObject.HasValue ? selectObject.Value : GetValue();
		}
		
		/// <summary>
		/// Detaches this spec's handler before base disposal, so the selector no longer calls back
		/// into this spec.
		/// </summary>
		protected override void DisposeInnerFormElement(Control innercontrol)
		{
			((Selector<T>)innercontrol).SelectionChanged -= OnSelectionChanged;
			base.DisposeInnerFormElement(innercontrol);
		}
	}
}
