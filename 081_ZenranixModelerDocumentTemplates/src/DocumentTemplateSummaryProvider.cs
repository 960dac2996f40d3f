/*
 * Registers summary builders for two widget types: a data grid column is summarised from its
 * Caption and AttributeRef properties, and an attribute widget from AttributeRef passed as the
 * attribute reference argument.
 */
using System.Collections.Generic;
using Zenranix.Modeler.DocumentTemplates.Documents.Widgets;
using Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Grids;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Util;


namespace Zenranix.Modeler.DocumentTemplates
{
	[Service]
	public class DocumentTemplateSummaryProvider : ISummaryProvider
	{
		public IEnumerable<SummaryEntry> GetSummaries()
		{
			yield return new SummaryEntry(typeof(DataGridColumn), obj => SummaryUtil.GetSummary(obj, "Caption", "AttributeRef"));
			yield return new SummaryEntry(typeof(AttributeWidget), obj => SummaryUtil.GetSummary(obj, attributeRef: "AttributeRef"));
		}
	}
}
