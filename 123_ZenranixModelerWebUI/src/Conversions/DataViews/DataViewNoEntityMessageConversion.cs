/*
 * Gives the no-entity message text of every data view in the project an ID derived from that data
 * view's ID and the fixed name "NoEntityMessage".
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;

namespace Zenranix.Modeler.WebUI.Conversions.DataViews
{
	public class DataViewNoEntityMessageConversion : OneTimeConversionBase
	{
		public override string Name
		{
			get
			{
				return "DataViewNoEntityMessageConvertion";
			}
		}

		public override void Convert(IProject project)
		{
			foreach (var dataView in project.GetAllStorageObjects<DataView>())
			{
            	// Make sure the ID is predictable, and not generated.
				dataView.NoEntityMessageText.ID = GuidUtil.Create(dataView.ID, "NoEntityMessage");
			}
		}
	}
}
