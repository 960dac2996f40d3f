using System.Collections.Generic;
using System.Linq;
using Eto.Forms;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// An empty element that takes up the vertical space left in its group, so what follows it is
    /// pushed to the bottom. Written from its caller, GroupUtil.AddVerticalSpacer.
    /// </summary>
    public class VerticalSpacerSpec : FluentFormElement<VerticalSpacerSpec>
    {
        internal override bool IsResizable => true;

        internal override bool StretchVertically => true;

        public override IEnumerable<IGroup> Groups => Enumerable.Empty<IGroup>();

        internal override bool IsEquivalentTo(FormElement that) => that is VerticalSpacerSpec;

        internal override Control CreateControl(IUIFrameworkControlInner propertiesControl) => new Panel { ID = "VerticalSpacer" };

        internal override void UpdateControl(IUIFrameworkControlInner propertiesControl, Control control, FormElement oldElement)
        {
        }
    }
}
