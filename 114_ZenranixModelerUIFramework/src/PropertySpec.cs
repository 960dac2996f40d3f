/*
 * Base for a form element that edits one typed value through a getter and setter. CreateControl
 * builds a stack layout holding an optional label or indent panel, the subclass's editor from
 * CreateInnerControl, and a trailing validation panel, then caches that layout. UpdateControl
 * later finds the editor by its position, refreshes it through UpdateInnerControl and revalidates.
 * The same spec can also be turned into property info for two property grids. Both dispose methods
 * take the layout apart in a fixed order so subclasses can unhook their own events first.
 */
using Zenranix.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Labels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework.Properties;
using Zenranix.Modeler.Utility;
using Eto.Forms;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// A description of a property for the properties control visualises the editor component that should be used to render the property.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("PropertyControl {Name}")]
    public abstract class PropertySpec<T> : FluentFormElement<PropertySpec<T>> ,IPropertyInfoProvider, PropertyGrid.IPropertyGridProperty, IEditableControl, IFocusableControl
    {
        // Note: When you add properties to this base class don't forget to check InnerEquals of all subclasses

        private IUIFrameworkControlInner uiFrameworkControl;

        public LocalizableString Name { get; internal set; }

        public Type EditorType { get; set; }

        /// <summary>
        /// Check reports an error when this is null, and GetValue invokes it without a null test.
        /// </summary>
        public Func<T> Getter { get; internal set; }

        /// <summary>
        /// A null setter makes IsEditable false and turns SetValue into a no-op.
        /// </summary>
        public Action<T> Setter { get; internal set; }

        public bool ShowLabel { get; internal set; }

        public LocalizableString ToolTip { get; internal set; }

        public T DefaultValue { get; internal set; }
        public bool IsDefaultProperty { get; internal set; }

        /// <summary>
        /// Raw editable flag. IsEditable also requires a setter, but both ToPropertyInfo methods
        /// pass this field itself and hand the setter over separately.
        /// </summary>
        protected bool editable = true;

        public LocalizableString LabelText { get; internal set; }

        bool IEditableControl.Editable
        {
            get => IsEditable;
            set => IsEditable = value;
        }

        public PropertyCategory Category { get; internal set; }

        public bool IsEditable
        {
            // Example: with editable true and no Setter, the result is false.
            get => editable && Setter != null;
            internal set => editable = value;
        }

        public int Width { get; internal set; } // When 0, using custom width provided by each editors.

        public bool Focused { get; internal set; }

        public object Tag { get; internal set; }

        /// <summary>
        /// Called with the editor's control once it is made (e.g. to let it take dropped items).
        /// </summary>
        public Action<Control> InitControl { get; internal set; }

        Func<Validation> IEditableControl.Validation => Validation;

        public Control FocusControl => GetInnerControl();

        [CanBeNull]
        internal Control GetInnerControl()
        {
            return GetInnerControl(CachedControl);
        }

        [CanBeNull]
        private static Control GetInnerControl(Control control)
        {
            // The editor sits second to last because the validation panel is always added last.
            // Example: with a label the items are [label container, editor, validation] and ^2 is
            // index 1; with no label and no indent they are [editor, validation] and ^2 is index
            // 0. Fewer than two items gives null.
            var items = ((StackLayout)control).Items;
            return items.Count >= 2 ? items[^2].Control : null;
        }

        internal Func<Validation> Validation { get; set; }

        public T GetValue()
        {
            return Getter();
        }

        public void SetValue(T value)
        {
            Setter?.Invoke(value);
        }

        private bool isResizable;

        public void SetResizable(bool resizable)
        {
            this.isResizable = resizable;
        }

        internal override bool IsResizable => isResizable;

        public override System.Collections.Generic.IEnumerable<IGroup> Groups => Array.Empty<IGroup>();

        #region Fluent building functions

        [NotNull]
        internal DynamicWidth Indent { get; set; }

        #endregion

        internal PropertySpec(LocalizableString name)
        {
            this.Name = name;
            ShowLabel = true;
            Indent = new AbsoluteWidth(0);
            ToolTip = LocalizableString.Empty;
        }

        protected abstract PropertyKind Kind { get; }

        protected abstract bool InnerEquals(PropertySpec<T> other);

        /// <summary>
        /// Only the type, Name, the subclass fields in InnerEquals, ShowLabel, Indent, Width and
        /// EditorType are compared. Specs that differ only in Getter, Setter, ToolTip, Category or
        /// editability count as equivalent.
        /// </summary>
        internal override bool IsEquivalentTo(FormElement element)
        {
            // If this is a different type of FormElement, it is not the same
            if (element.GetType() != GetType())
            {
                return false;
            }

            // Compare derived class property in InnerEquals
            var propertySpec = (PropertySpec<T>)element;
            return Equals(propertySpec.Name, Name) && InnerEquals(propertySpec) &&
                   // Compare base class properties
                   propertySpec.ShowLabel.Equals(ShowLabel) && propertySpec.Indent.Equals(Indent) &&
                   propertySpec.Width == Width && propertySpec.EditorType == EditorType;
        }

        internal override Control CreateControl(IUIFrameworkControlInner _uiFrameworkControl)
        {
            uiFrameworkControl = _uiFrameworkControl;
            var innerControl = CreateInnerControl(uiFrameworkControl);
            // -1 leaves the editor at its own preferred width; a positive Width fixes it.
            innerControl.Width = Width > 0 ? Width : -1; // else allow control to use whatever width it wants
            innerControl.TabIndex = 1;
            InitControl?.Invoke(innerControl);

            var validationPanel = new Panel
            {
                ID = "Property Validation Panel",
                Style = "ValidationHiddenStyle"
            };

            var outerControl = new FocusControlWrapperStackLayout(GetInnerControl)
            {
                ID = "Property StackLayout",
                Tag = Tag,
                Style = "PropertySpecStyle"
            };

            // Validation runs both when focus enters and when it leaves the row.
            // DisposeFormElement removes these handlers again.
            outerControl.GotFocus += ValidateControl;
            outerControl.LostFocus += ValidateControl;

            outerControl.SuspendLayout();

            // Indent is only applied when no label is shown. The label takes the shared
            // ControlMargin width, and its text falls back to Name when LabelText is empty.
            if (ShowLabel)
            {
                var label = new EtoLabel()
                {
                    Text = LabelText.IsEmpty ? Name : LabelText,
                    TabIndex = 0,
                    Width = uiFrameworkControl.ControlMargin,
                    Style = "PropertySpecLabelStyle"
                };

                var labelContainer = new Panel() { Content = label, Style = "PropertySpecLabelContainerStyle"};
                outerControl.Items.Add(labelContainer);
            }
            else
            {
                var indent = Indent.GetWidth(uiFrameworkControl);
                if (indent > 0)
                {
                    outerControl.Items.Add(new Panel { Width = indent });
                }
            }



            // With Width 0 the editor item expands to fill the row. These two items must stay last
            // and in this order, because GetInnerControl relies on the editor being second to
            // last.
            outerControl.Items.Add(new StackLayoutItem(innerControl, VerticalAlignment.Stretch, Width==0));
            outerControl.Items.Add(new StackLayoutItem(validationPanel, VerticalAlignment.Center));
            outerControl.ResumeLayout();


            // The parameterless GetInnerControl, which is also the focus target, reads the editor
            // from this cached row.
            CachedControl = outerControl;

            return outerControl;
        }

        private void ValidateControl(object sender, EventArgs e)
        {
            uiFrameworkControl.ValidateControl(this);
        }

        /// <summary>
        /// The control passed in was built by CreateControl, so the editor is found by position.
        /// UpdateInnerControl receives the previous element so subclasses can move state and event
        /// handlers over from it.
        /// </summary>
        internal override void UpdateControl(IUIFrameworkControlInner _uiFrameworkControl, Control control, FormElement oldElement)
        {
            uiFrameworkControl = _uiFrameworkControl;
            var innerControl = GetInnerControl(control);
            UpdateInnerControl(uiFrameworkControl, innerControl, oldElement);
            uiFrameworkControl.ValidateControl(this);

            // SetLabelTarget expects a label container at Items[0], which CreateControl adds only
            // when ShowLabel is true.
            if (ShowLabel)
            {
                SetLabelTarget(control, innerControl);
            }
        }

        internal abstract Control CreateInnerControl(IUIFrameworkControlInner propertiesControl);

        internal abstract void UpdateInnerControl(IUIFrameworkControlInner propertiesControl, Control innerControl, [CanBeNull] FormElement oldElement);

        protected virtual void DisposeInnerFormElement(Control innerControl)
        {
            // Deriving classes can override this method to unhook events
        }

        /// <summary>
        /// The default implementation disposes only the editor; the label, indent and validation
        /// panels are handled by DisposeControl.
        /// </summary>
        protected virtual void DisposeInnerControl(Control innerControl)
        {
            // Deriving classes can override this method
            ControlUtil.DisposeControls([innerControl]);
        }

        #region IPropertyInfoProvider implementation

        /// <summary>
        /// Base checks run first, then a missing getter is added as a localized error naming the
        /// property.
        /// </summary>
        public override void Check(List<LocalizableString> errors)
        {
            base.Check(errors);
            if (Getter == null)
                errors.Add(Localizations.I18n("Property control '{0}' does not have a getter.", Name));
        }

        /// <summary>
        /// PropertyEditor is null unless the concrete subclass implements IPropertyEditor.
        /// </summary>
        public IPropertyInfo ToPropertyInfo(LocalizableString groupName)
        {
            return new PropertyInfo<T>(groupName, Name, Getter)
            {
                Category = Category,
                Kind = Kind,
                IsEditable = editable,
                IsDefaultProperty = IsDefaultProperty,
                DefaultValue = DefaultValue,
                PropertySetter = Setter,
                Validation = () =>
                {
                    // Only a BlockingError becomes a failure carrying its message; a null
                    // validation or any other type counts as success.
                    var validation = Validation?.Invoke();
                    return validation != null && validation.Type == ValidationType.BlockingError ? Result.Failure(validation.Message) : Result.Success();
                },
                PropertyEditor = this as IPropertyEditor,
                PropertyEditorType = EditorType,
                ViewState = GetPropertyViewState()
            };
        }

        bool PropertyGrid.IPropertyGridProperty.DefaultProperty => IsDefaultProperty;

        /// <summary>
        /// The same property for the older property grid (src/PropertyGrid's PropertiesObjectFromFormSpec).
        /// </summary>
        PropertyGrid.IFormsPropertyInfo PropertyGrid.IPropertyGridProperty.ToPropertyInfo(string categoryName)
        {
            // Same mapping as ToPropertyInfo, including the rule that only BlockingError
            // validations fail.
            var info = new PropertyGrid.FormsPropertyPropertyInfo<T>(this, categoryName, Name, Getter);
            info.DefaultValue(DefaultValue).Set(Setter).Editable(editable).Editor(EditorType).Validate(() =>
                Validation?.Invoke() is { Type: ValidationType.BlockingError } validation ? Result.Failure(validation.Message) : Result.Success());
            return info;
        }

        [CanBeNull]
        protected virtual IPropertyViewState GetPropertyViewState()
        {
            // Deriving classes can override this method to expose their metadata.
            return null;
        }

        /// <summary>
        /// Focus handlers are removed before the subclass unhooks its editor events and before the
        /// base class runs, so a late focus change cannot revalidate a spec that is being torn
        /// down.
        /// </summary>
        internal sealed override void DisposeFormElement(Control control)
        {
            var stackLayout = (FocusControlWrapperStackLayout)control;
            var innerControl = GetInnerControl(stackLayout);
            stackLayout.GotFocus -= ValidateControl;
            stackLayout.LostFocus -= ValidateControl;
            DisposeInnerFormElement(innerControl);
            base.DisposeFormElement(stackLayout);
        }

        /// <summary>
        /// The editor is set aside because it goes to the overridable DisposeInnerControl, while
        /// the remaining children go to ControlUtil.
        /// </summary>
        internal sealed override void DisposeControl(Control control)
        {
            var stackLayout = (FocusControlWrapperStackLayout)control;
            var innerControl = GetInnerControl(stackLayout);
            var items = stackLayout.Controls.Except(new[] { innerControl }).ToList();
            // The items are cleared before anything is disposed, so no child is disposed while
            // still attached to the layout.
            stackLayout.Items.Clear();

            DisposeInnerControl(innerControl);

            ControlUtil.DisposeControls(items);

            base.DisposeControl(stackLayout);
        }

        /// <summary>
        /// Makes the label point at the control that should react to it instead of at the editor's
        /// outer container.
        /// </summary>
        private static void SetLabelTarget(Control container, Control innerControl)
        {
            static EtoLabel GetLabel(StackLayout layout) => (EtoLabel)((Panel)layout.Items[0].Control).Content;

            static Control GetTargetControl(Control source)
            {
                // Selectors and text-box-and-button editors point at their button. Containers are
                // searched recursively for the first mapped child that is not an unchecked radio
                // button. Example: a panel holding radio buttons A (unchecked) and B (checked)
                // targets B. If every radio is unchecked, or the container is empty, the container
                // itself is the target.
                return source switch
                {
                    ISelector selector => selector.SelectButton,
                    TextBoxAndButton tbaDate => tbaDate.Button,
                    Container containerOfSelector => containerOfSelector.Controls.Select(GetTargetControl).FirstOrDefault(c => c is not RadioButton { Checked: false }) ?? source,
                    _ => source
                };
            }

            GetLabel((StackLayout)container).Target = GetTargetControl(innerControl);
        }

        #endregion

    }
}
