/*
 * Sets the Editability of every data view from its older boolean OldEditable flag: true becomes
 * Always and false becomes Never.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Conversions
{
    public class DataViewConditionalEditabilityConversion : OneTimeConversionBase
    {
        public override string Name { get { return "DataViewConditionalEditabilityConversion"; } }
        public override void Convert(IProject project)
        {
            project.GetAllStorageObjects<DataView>().ForEach(d =>
            {
                // Any Editability already present is overwritten, because the flag is applied to
                // each data view without checking the current value.
                d.Editability = d.OldEditable ? EditableEnum.Always : EditableEnum.Never;
            });
        }
    }
}
