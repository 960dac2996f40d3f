/*
 * Looks up the custom widgets that control a list view; ClearCache takes the form whose cached
 * lookups should be dropped.
 */
using System.Collections.Generic;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews
{
	public interface IListViewCustomWidgetTracker
	{
		IEnumerable<CustomWidget> GetControllingWidgets(ListView listView);

		void ClearCache(IFormBase form);
	}
}
