using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.WebUI.Conversions.ConversionHelpers;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;

/// <summary>
/// Writes the select-page settings of a reference selector, or null when no page is chosen.
/// </summary>
internal class SelectPageValue : PropertyValue
{
	private readonly SelectorSource selectorSource;

	private readonly PageSettings selectPage;

	public SelectPageValue(IDocumentObject container, SelectorSource selectorSource, PageSettings selectPage)
		: base(container)
	{
		this.selectorSource = selectorSource;
		this.selectPage = selectPage;
	}

	public override void Write(IJsWriter writer, IExportContext context)
	{
		if ((Identifier)selectPage.PageId != (Identifier)null)
		{
			writer.WriteObject(delegate(IJsObjectWriter objWriter)
			{
				// Page settings write bare properties, so the start and end of the "config" object
				// must wrap that call.
				JsonWriter jsonWriter = objWriter.JsonProperty("config");
				jsonWriter.WriteStartObject();
				selectPage.WriteProperties(jsonWriter, context);
				jsonWriter.WriteEndObject();
				if (selectorSource is SelectorDatabaseSource selectorXPathSource)
				{
					// Each constraining path becomes a runtime string that starts from the
					// selector's source entity.
					string[] array = selectorXPathSource.ConstrainedBy.Select((EntityPath x) => EntityPath.ToRuntimeStringWithStartpoint(selectorSource.Container.GetSourceEntity(), x)).ToArray();
					// An empty list leaves "constrainedBy" out instead of writing an empty array.
					if (array.Any())
					{
						objWriter.Property("constrainedBy").WriteArray(delegate(IJsArrayWriter arrWriter)
						{
							array.ForEach(delegate(string s)
							{
								arrWriter.Element().WriteValue(s);
							});
						});
					}
					string text = selectorXPathSource.XPathConstraint?.ToString();
					// Offline constraints are only written alongside a non-empty XPath constraint.
					if (!string.IsNullOrEmpty(text))
					{
						objWriter.Property("xpathConstraint").WriteValue(text);
						DatabaseConstraintHelpers.WriteOfflineXPathConstraints(objWriter.JsonProperty("offlineConstraints"), selectorXPathSource.XPathConstraint);
					}
				}
			});
		}
		else
		{
			writer.WriteNull();
		}
	}
}
