/*
 * Visits every stored DataView and clears OldControlBar on each one whose IsFooterAllowed is
 * false. Data views that allow a footer keep their control bar.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;

namespace Zenranix.Modeler.WebUI.Conversions
{
    class SetDataViewControlBarToNullConversion : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "SetDataViewControlBarToNullConversion"; }
        }

        public override void Convert(IProject project)
        {
			project.ForEachStorageObjectDo<DataView>(dataView =>
			{
				if (!dataView.IsFooterAllowed)
					dataView.OldControlBar = null;
				return true;
			}, false);
        }
    }
}
