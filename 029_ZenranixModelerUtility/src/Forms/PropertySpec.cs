/*
 * Defines the generic property editor element. It reads a value through Getter and writes it
 * through Setter. It builds a panel that holds an edit control supplied by a subclass, with an
 * optional name label. When the layout is rebuilt, UpdateControl reuses that panel, refreshes the
 * inner control and recomputes its width. ToPropertyInfo exposes the same spec as a PropertyInfo
 * for a property grid, copying over its description, default value, converter, editor and
 * validation.
 */
using Zenranix.Common;
namespace Zenranix.Modeler.Utility.Forms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Linq;
    using System.Windows.Forms;
    using Zenranix.Modeler.Utility.Forms.PropertyGrid;
    using Zenranix.Modeler.Utility.Property;
    using Zenranix.Modeler.Utility.UIFramework.PropertyGrid;

    /// <summary>
    /// The debugger shows the property's Name for each instance.
    /// </summary>
    [DebuggerDisplay("PropertyControl {Name}")]
    public abstract class PropertySpec<T> : FormElement, IPropertyGridProperty, IHasFocusControl
    {
        /// <summary>
        /// Set through SetResizable and read by IsResizable. When true, ApplyResizable stretches
        /// the edit control to fill the panel.
        /// </summary>
        private bool isResizable;
        /// <summary>
        /// The vertical offset given to the edit control when labels sit above edit controls.
        /// </summary>
        private const int LABEL_HEIGHT = 20;
        /// <summary>
        /// When validation icons are shown, CalculateControlWidth removes 32 - 6 = 26 pixels from
        /// the edit control's width.
        /// </summary>
        private const int ERROR_ICON_MARGIN = 32;
        /// <summary>
        /// The raw editable flag. IsEditable combines it with the presence of a Setter.
        /// </summary>
        protected bool editable = true;

        /// <summary>
        /// Defaults: the label is shown and the indent is an absolute 0 pixels.
        /// </summary>
        internal PropertySpec(string name)
        {
            this.Name = name;
            this.ShowLabel = true;
            this.Indent = new AbsoluteWidth(0);
        }

        public string Name { get; internal set; }

        ///<summary>
        ///Sets an overriden panel that is used to edit this thing.
        ///</summary>
        public Type EditorType { get; set; }

        public Type ConverterType { get; internal set; }

        public Func<T> Getter { get; internal set; }

        public Action<T> Setter { get; internal set; }

        public bool ShowLabel { get; internal set; }

        public T DefaultValue { get; internal set; }

        public string Description { get; internal set; }

        public bool DefaultProperty { get; internal set; }

        /// <summary>
        /// Forwards to IsEditable. Setting this to true has no effect while Setter is null.
        /// </summary>
        bool IHasFocusControl.Editable
        {
            get { return this.IsEditable; }
            set { this.IsEditable = value; }
        }

        public bool IsEditable
        {
            // A spec without a Setter is never editable, whatever the flag says.
            get { return editable && Setter != null; }
            internal set { editable = value; }
        }

        /// <summary>
        /// 0 means the edit control fills the remaining panel width and is anchored right. Any
        /// other value is a fixed width in pixels.
        /// </summary>
        public int Width { get; internal set; }

        public bool Focused { get; internal set; }

        public object Tag { get; internal set; }

        Func<Validation> IHasFocusControl.Validation
        {
            get
            {
                return this.Validation;
            }
        }

        /// <summary>
        /// Valid only after CreatePropertyPanel has set CachedControl.
        /// </summary>
        public Control FocusControl
        {
            get
            {
                return GetInnerControl(CachedControl);
            }
        }

        /// <summary>
        /// Relies on CreatePropertyPanel adding the edit control before the label, so index 0 holds
        /// the edit control.
        /// </summary>
        internal static Control GetInnerControl(Control cachedControl)
        {
            return cachedControl.Controls[0];
        }

        internal Func<Validation> Validation { get; set; }

        /// <summary>
        /// Throws if Getter is null. Check reports that case.
        /// </summary>
        public T GetValue()
        {
            return this.Getter();
        }

        /// <summary>
        /// Does nothing for a read-only spec, that is, one without a Setter.
        /// </summary>
        public void SetValue(T value)
        {
            if (this.Setter != null)
            {
                this.Setter(value);
            }
        }

        public void SetResizable(bool isResizable)
        {
            this.isResizable = isResizable;
        }

        internal override bool IsResizable
        {
            get
            {
                return this.isResizable;
            }
        }

        /// <summary>
        /// A property spec is a leaf and never has child nodes.
        /// </summary>
        public override IEnumerable<IHasChildren> Children
        {
            get { return System.Linq.Enumerable.Empty<IHasChildren>(); }
        }

        /// <summary>
        /// Compared with Equals in IsEquivalentTo, which is why the DynamicWidth types define value
        /// equality.
        /// </summary>
        [NotNull]
        internal DynamicWidth Indent { get; set; }

        /// <summary>
        /// The runtime types must match exactly before the common fields are compared. InnerEquals
        /// then lets the subclass compare its own fields.
        /// </summary>
        internal override bool IsEquivalentTo(FormElement element)
        {
            if (element.GetType() != this.GetType())
            {
                return false;
            }

            var that = (PropertySpec<T>)element;

            return object.Equals(that.Name, this.Name)
                   && this.InnerEquals(that)
                   && that.ShowLabel.Equals(this.ShowLabel)
                   && that.Indent.Equals(this.Indent)
                   && that.Width == this.Width
                   && object.Equals(that.Description, this.Description)
                   && that.EditorType == this.EditorType;
        }

        /// <summary>
        /// The returned control is the wrapping panel. The edit control sits inside it at index 0.
        /// </summary>
        internal override Control CreateControl(IPropertiesControl propertiesControl)
        {
            return this.CreatePropertyPanel(propertiesControl);
        }

        /// <summary>
        /// Reuses an existing panel. The width is recomputed because the panel may have been
        /// resized since it was created. The value returned is the bottom of the edit control
        /// inside the panel.
        /// </summary>
        internal override int UpdateControl(IPropertiesControl propertiesControl, Control control, FormElement oldElement)
        {
            var editControl = GetInnerControl(control);

            this.UpdateInnerControl(propertiesControl, GetInnerControl(control));

            var newWidth = this.CalculateControlWidth(propertiesControl.ShowValidationIcons, control.Width, editControl.Left);
            // Assigns the width only when it actually differs.
            if (editControl.Width != newWidth)
            {
                editControl.Width = newWidth;
            }
            propertiesControl.UpdateControl(this);

            return editControl.Bottom;
        }

        /// <summary>
        /// The label's x position follows Indent, and its y position is fixed at 3 pixels.
        /// </summary>
        private Label CreateLabel(IPropertiesControl propertiesControl, string text)
        {
            return new Label
            {
                AutoSize = true,
                Text = text,
                Location = new Point(Indent.GetWidth(propertiesControl), 3),
                TabIndex = 0,
            };
        }

        /// <summary>
        /// CachedControl is set first, so FocusControl and GetInnerControl work during the
        /// InitControl call further down. The edit control is added before the label, which keeps
        /// it at Controls[0].
        /// </summary>
        private Panel CreatePropertyPanel(IPropertiesControl propertiesControl)
        {
            var result = new Panel { };
            CachedControl = result;

            result.Tag = Tag;
            // 400 is only the starting width. The edit control's width is derived from it, and its
            // anchors make it follow later resizes.
            result.Width = 400;
            result.BackColor = Color.Transparent;

            Control editControl = CreateInnerControl(propertiesControl);
            result.Controls.Add(editControl);
            editControl.Name = "editControl";
            editControl.TabIndex = 1;

            var controlMargin = propertiesControl.ControlMargin;
            // With the label beside the control, the control starts at ControlMargin and the label
            // takes the space to its left. With the label above the control, or no label at all,
            // the control starts at the indent.
            editControl.Left = ShowLabel && !propertiesControl.LabelsAboveEditControls
                                   ? controlMargin
                                   : Indent.GetWidth(propertiesControl);
            // Leaves 20 pixels above the control when the label sits above it. Otherwise the
            // control starts at the top.
            editControl.Top = ShowLabel && propertiesControl.LabelsAboveEditControls ? LABEL_HEIGHT : 0;

            // For example, with a panel width of 400, a left position of 120 and validation icons
            // shown, the width is 400 - 120 - 26 = 254.
            editControl.Width = CalculateControlWidth(propertiesControl.ShowValidationIcons, result.Width, editControl.Left);
            // With Width 0 the control is anchored right as well, so it stretches with the panel.
            // A fixed width keeps only top and left anchors.
            if (Width == 0) {
                editControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            } else {
                editControl.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            }

            // The panel is exactly as tall as the edit control's bottom, so a label above adds 20
            // pixels of height.
            result.Height = editControl.Bottom;

            // The bottom anchor lets the edit control grow when the panel grows taller.
            if (CanGrowVertically)
            {
                editControl.Anchor |= AnchorStyles.Bottom;
            }

            // Focus entering or leaving anywhere in the panel is reported with the edit control,
            // not the panel.
            result.Enter += (s, e) => propertiesControl.EnterControl(editControl);
            result.Leave += (s, e) => propertiesControl.LeaveControl(editControl);

            // Runs after the edit control is placed and anchored, and before the label is added.
            propertiesControl.InitControl(this);

            if (ShowLabel)
            {
                result.Controls.Add(this.CreateLabel(propertiesControl, this.Name));
            }

            return result;
        }

        /// <summary>
        /// Any non-zero Width wins outright. Otherwise the width is the space from the control's
        /// left edge to the panel's right edge, less 26 pixels when validation icons are shown.
        /// </summary>
        private int CalculateControlWidth(bool showValidationIcons, int panelWidth, int controlX)
        {
            if (Width != 0)
            {
                return Width;
            }

            var newWidth = panelWidth - controlX;
            if (showValidationIcons)
            {
                newWidth -= ERROR_ICON_MARGIN - 6;
            }

            return newWidth;
        }

        /// <summary>
        /// Anchors the focus control on all four sides and grows it until its bottom meets the
        /// panel's height. For example, with a panel height of 200 and a control bottom of 150, the
        /// height grows by 50.
        /// </summary>
        internal override void ApplyResizable()
        {
            if (this.IsResizable)
            {
                if (this.FocusControl.Anchor != (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right))
                {
                    this.FocusControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                }

                if (this.FocusControl.Bottom != CachedControl.Height)
                {
                    this.FocusControl.Height += CachedControl.Height - this.FocusControl.Bottom;
                }
            }
        }

        /// <summary>
        /// A missing Getter is reported as an error, because GetValue and ToPropertyInfo both
        /// depend on it.
        /// </summary>
        public override void Check(List<string> errors)
        {
            base.Check(errors);
            if (Getter == null)
            {
                errors.Add("Property control '" + Name + "' does not have a getter.");
            }
        }

        /// <summary>
        /// The returned info keeps a reference to this spec, and it uses the spec's name with the
        /// caller's category.
        /// </summary>
        public virtual IFormsPropertyInfo ToPropertyInfo(string category)
        {
            FormsPropertyPropertyInfo<T> propertyInfo = new FormsPropertyPropertyInfo<T>(this, category, this.Name, this.Getter);
            AttachAttributes(propertyInfo);
            return propertyInfo;
        }

        /// <summary>
        /// Wraps the callback so that it receives the inner edit control, the first child of the
        /// control passed in, instead of the wrapper.
        /// </summary>
        public override void InitControl(Action<Control> initControl)
        {
            base.InitControl(control => initControl(GetInnerControl((Control) control)));
        }

        /// <summary>
        /// The Validation callback is converted into a Result. Only a validation of type Error
        /// becomes a failure carrying its message. A null callback, a null validation or any other
        /// type counts as success.
        /// </summary>
        private void AttachAttributes(PropertyInfo<T> propertyInfo)
        {
            propertyInfo
                .DefaultValue(this.DefaultValue)
                .Description(this.Description)
                .TypeConverter(this.ConverterType)
                .Validate(() =>
                {
                    if (this.Validation != null)
                    {
                        var validation = this.Validation();
                        if (validation != null && validation.Type == ValidationType.Error)
                        {
                            return Result.Failure(validation.Message);
                        }
                    }
                    return Result.Success();
                })
                .Set(this.Setter)
                .Editor(this.EditorType);
        }

        /// <summary>
        /// Compares the fields specific to a subclass. It is called only after IsEquivalentTo has
        /// confirmed that the runtime types match.
        /// </summary>
        protected abstract bool InnerEquals(PropertySpec<T> other);

        /// <summary>
        /// Creates the edit control that CreatePropertyPanel places at index 0 of the panel.
        /// </summary>
        internal abstract Control CreateInnerControl(IPropertiesControl propertiesControl);

        /// <summary>
        /// Called on every UpdateControl to push the current value and state into the existing
        /// inner control.
        /// </summary>
        internal abstract void UpdateInnerControl(IPropertiesControl propertiesControl, Control innerControl);
    }
}
