/*
 * Base for fluent form elements whose real control sits inside a Panel, which supplies a left
 * indent, a top padding and an optional fixed width. Subclasses build and refresh the inner
 * control through CreateInnerControl and UpdateInnerControl. This class handles the wrapping, the
 * equivalence of the layout settings and the disposal hooks that reach the panel's content first.
 * The fluent setters return the concrete TSpec so calls can be chained, and the layout values are
 * read only when CreateControl runs.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Eto.Forms;
using Zenranix.Modeler.Controls.UIAutomation;

namespace Zenranix.Modeler.UIFramework
{
    public abstract class InPanelSpec<TSpec> : FluentFormElement<TSpec>
            where TSpec : InPanelSpec<TSpec>
    {
        /// <summary>
        /// Zero means no fixed width. Any positive value is the inner width, and the panel's
        /// horizontal padding is added on top of it.
        /// </summary>
        private int width;
        private DynamicWidth indent;
        private readonly int topPadding;
        /// <summary>
        /// Stays null unless AutomationId is called. Subclasses decide where to apply it, and it is
        /// not part of equivalence.
        /// </summary>
        protected string automationId;

        internal abstract Control CreateInnerControl(IUIFrameworkControlInner uiFrameworkControl);
        internal abstract void UpdateInnerControl(IUIFrameworkControlInner uiFrameworkControl, Control innerControl, [CanBeNull] FormElement oldElement);

        /// <summary>
        /// topPadding is readonly and set only here, so the parameterless constructor leaves it at
        /// zero. Both constructors start with a zero indent.
        /// </summary>
        protected InPanelSpec(int topPadding) : this()
        {
            this.topPadding = topPadding;
        }

        protected InPanelSpec()
        {
            indent = new AbsoluteWidth(0);
        }

        internal override Control CreateControl(IUIFrameworkControlInner propertiesControl)
        {
            var panel = new Panel { ID = "InPanelSpec Panel" };
            var innerControl = CreateInnerControl(propertiesControl);

            // A subclass may return null; an empty zero-size panel then stands in, so the caller
            // still gets a control.
            if (innerControl == null)
            {
                panel.Content = new Panel();
                panel.Size = new Eto.Drawing.Size(0, 0);
            }
            else
            {
                panel.Content = innerControl;
                var padding = panel.Padding;
                // The indent is resolved against the properties control at creation. UpdateControl
                // leaves the padding as it is.
                padding.Left = indent.GetWidth(propertiesControl);
                padding.Top = topPadding;
                panel.Padding = padding;
                // A height of -1 leaves the height automatic. For example, Width(200) with
                // Indent(16) and no right padding gives a panel 216 wide.
                if (width > 0) panel.Size = new Eto.Drawing.Size(width + panel.Padding.Size.Width, -1);
            }

            return panel;
        }

        protected virtual void DisposeInnerFormElement(Control innerControl)
        {
        }

        protected virtual void DisposeInnerControl(Control innerControl)
        {
            ControlUtil.DisposeControls(innerControl);
        }

        internal sealed override bool IsEquivalentTo(FormElement that)
        {
            var other = that as TSpec;
            // An element of any other type is never equivalent; a matching type is routed to the
            // typed overload.
            return other != null && IsEquivalentTo(other);
        }

        internal virtual bool IsEquivalentTo(TSpec other)
        {
            // Only layout settings are compared here, and subclasses extend the check with their
            // own fields.
            return width == other.width &&
                   topPadding == other.topPadding &&
                   other.indent.Equals(indent);
        }

        internal override void UpdateControl(IUIFrameworkControlInner propertiesControl, Control control, FormElement oldElement)
        {
            // The panel's single child is its content, which is normally the control built by
            // CreateInnerControl.
            var innerControl = ((Container)control).Controls.FirstOrDefault();
            if (innerControl != null)
            {
                UpdateInnerControl(propertiesControl, innerControl, oldElement);
            }
        }

        public TSpec IndentControlMargin()
        {
            indent = new ControlMarginWidth();
            return (TSpec)this;
        }

        public TSpec Indent(int indentWidth)
        {
            indent = new AbsoluteWidth(indentWidth);
            return (TSpec)this;
        }

        [CanBeNull]
        internal Control GetInnerControl()
        {
            return GetInnerControl(CachedControl);
        }

        [CanBeNull]
        static Control GetInnerControl(Control control)
        {
            return ((Panel) control).Content;
        }

        public TSpec Width(int newWidth)
        {
            width = newWidth;
            return (TSpec)this;
        }

        public TSpec AutomationId(string _automationId)
        {
            automationId = _automationId;
            return (TSpec)this;
        }

        internal sealed override void DisposeFormElement(Control control)
        {
            var panel = (Panel)control;

            var innerControl = GetInnerControl(panel);
            // The subclass hook runs on the content before the base handles the panel itself;
            // DisposeControl follows the same order.
            DisposeInnerFormElement(innerControl);

            base.DisposeFormElement(panel);
        }

        internal sealed override void DisposeControl(Control control)
        {
            var panel = (Panel)control;

            var innerControl = GetInnerControl(panel);
            DisposeInnerControl(innerControl);

            base.DisposeControl(panel);
        }
    }
}
