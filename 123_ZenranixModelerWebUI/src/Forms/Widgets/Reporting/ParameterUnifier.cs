using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.Parameter;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting
{
	/// <summary>
	/// The report parameters a page asks for: the data set parameters its parameter widgets are
	/// set to, one per name however many widgets name it, so that a report zooming into the page
	/// maps each of them once.
	/// </summary>
	internal static class ParameterUnifier
	{
		public static IEnumerable<DataSetParameterIdentifier> GetReportParameters(Page page)
		{
			return page.GetAllStorageObjects<ReportParameter>()
				.Select(parameter => parameter.ParameterId)
				.Where(parameterId => parameterId != null)
				.GroupBy(parameterId => parameterId.Name)
				.Select(group => group.First());
		}
	}
}
