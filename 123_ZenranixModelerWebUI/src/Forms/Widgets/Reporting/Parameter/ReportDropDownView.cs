/*
 * Design-time preview of a drop-down parameter. It always takes the full available width at
 * text-box height, and paints a drop-down whose blue label names the bound parameter and, if one
 * is set, the attribute.
 */
using System.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Core.View.FormRegistry;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.Parameter
{
    [UsedImplicitly]
    public class ReportDropDownView : ReportParameterView<ReportDropDown>
    {
        public ReportDropDownView(IFormsContainerView container, ReportDropDown widget)
            : base(container, widget)
        {
        }

        public override Size CalculateSizeInner(Graphics graphics, int maxWidth)
        {
            // The width does not depend on the label's length, and the height comes from the
            // shared text-box metric.
            return new Size(maxWidth, FormsDraw.ComputeTextBoxHeight(graphics));
        }

        public override void Paint(Graphics graphics)
        {
            // The label is chosen in three steps. With no parameter it is "[...]". With parameter
            // Region and attribute Name it is "[Region/Name]". With only parameter Region it is
            // "[Region]".
            string display;
            if(Element.ParameterId == null)
            {
                display = "[...]";
            }
            else if (Element.AttributeId != null)
            {
                display = "[" + Element.ParameterId.Name + "/" + Element.AttributeId.Name + "]";
            }
            else
            {
                display = "[" + Element.ParameterId.Name + "]";
            }

            FormsDraw.DrawDropDown(graphics, this.Rectangle, display, Brushes.Blue, EditableEnum.Always);
        }
    }
}
