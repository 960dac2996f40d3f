/*
 * Runs FixIDs on each TabContainer for which DocumentObjectUtil.FindContaining<TabContainer>
 * returns null. Tab containers for which it finds one are skipped, and no property is set
 * directly.
 */
using System;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.TabContainers;

namespace Zenranix.Modeler.WebUI.Conversions
{
    public class TabContainerActiveTabConversion : OneTimeConversionBase
    {
        public override String Name
        {
            get { return "TabContainerActiveTabConversion"; }
        }

        public override void Convert(IProject project)
        {
            var tabContainers = project.GetAllStorageObjects<TabContainer>()
                .Where(tc => DocumentObjectUtil.FindContaining<TabContainer>(tc) == null);

            // The filtered query is lazy and is evaluated only as ForEach walks it.
            EnumerableUtil.ForEach(tabContainers, FixIDs);
        }
    }
}
