/*
 * Removes the layout call from each layout whose call points at no layout, leaving that layout
 * with no call at all.
 */
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;

namespace Zenranix.Modeler.WebUI.Conversions
{
    class LayoutCallOptionalConversion : OneTimeConversionBase
    {

        public override string Name
        {
            get { return "LayoutCallOptionalConversion "; }
        }


        public override void Convert(IProject project)
        {
            ProjectUtil.GetDocuments<Layout>(project, false, true).ForEach(layout =>
            {
                // Layouts without a call, or whose call names a layout, are left as they are.
                if (layout.LayoutCall != null && layout.LayoutCall.LayoutId == null)
                    layout.LayoutCall = null;
            });
        }
    }
}
