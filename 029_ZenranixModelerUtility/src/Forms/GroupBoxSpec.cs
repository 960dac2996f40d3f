/*
 * Form element that shows its child elements inside a captioned WinForms GroupBox, delegating
 * child storage, filling and relayout to an inner GroupBase. Two group boxes count as equivalent
 * when their captions match.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.Forms
{
    [DebuggerDisplay("PropertyGroupBox {Caption}")]
    public class GroupBoxSpec : FormElement, IGroup, IHasChildren
    {
        /// <summary>
        /// Vertical offset of the first child below the caption, before DPI scaling.
        /// </summary>
        private const int GROUPBOX_START_Y = 19;

        private readonly GroupBase groupBase = new GroupBase();

        public GroupBoxSpec(string caption)
        {
            Caption = caption;
        }

        public string Caption { get; private set; }

        internal override bool IsResizable
        {
            get { return groupBase.IsResizable; }
        }

        internal override bool CanGrowVertically
        {
            get { return true; }
        }

        public override IEnumerable<IHasChildren> Children
        {
            get { return groupBase.Children; }
        }

        internal override bool IsEquivalentTo(FormElement that)
        {
            return that is GroupBoxSpec && ((GroupBoxSpec)that).Caption == Caption;
        }

        internal override Control CreateControl(IPropertiesControl propertiesControl)
        {
            return new GroupBox {Text = Caption};
        }

        /// <summary>
        /// Children fill the box width minus 12, starting 6 pixels in and below the caption, and
        /// the old element's GroupBase is passed as the previous layout. Example: if startY stays
        /// 19 and the children need 100, the box is 100 + 19 + 6 = 125 high.
        /// </summary>
        internal override int UpdateControl(IPropertiesControl propertiesControl, Control control, FormElement oldElement)
        {
            var startY = GraphicsUtil.FixForDpi(GROUPBOX_START_Y);
            var childrenHeight = groupBase.FillControls(propertiesControl, ((GroupBoxSpec) oldElement).Apply(g => g.groupBase, null), control, control.Width - 12, 6, startY);

            return childrenHeight + startY + 6;
        }

        internal override void ApplyResizable()
        {
            int maxHeight = CachedControl.Height - 6; // margin
            groupBase.RelayoutControls(maxHeight);
        }

        public IList<FormElement> Elements
        {
            get { return groupBase.Elements; }
        }
    }
}
