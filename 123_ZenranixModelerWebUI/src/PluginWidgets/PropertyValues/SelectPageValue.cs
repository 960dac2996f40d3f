/*
 * Writes the select page of a reference selector in a plug-in widget, with the constraints that
 * limit the objects it offers. Without a page id the value is null. Otherwise an object holds the
 * page settings under config. For a database source it also holds the constrained-by paths and the
 * XPath constraint, the latter repeated in the offline form that DatabaseConstraintHelpers writes
 * from service-located writers.
 */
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
using System.Collections.Generic;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Database;
using Zenranix.Modeler.WebUI.Util;
using Zenranix.Modeler.XPathConstraints;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;

[Zenranix.Modeler.Storage.ModelClass("PluginWidgets", "SelectPageValue")]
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
		// A missing PageId drops the whole object, config included, and writes null instead.
		if (selectPage.PageId != null)
		{
			writer.WriteObject(delegate(IJsObjectWriter objWriter)
			{
				JsonWriter jsonWriter = objWriter.JsonProperty("config");
				jsonWriter.WriteStartObject();
				selectPage.WriteProperties(jsonWriter, context);
				jsonWriter.WriteEndObject();
				// Only a SelectorDatabaseSource adds constraints; any other source kind gets
				// config alone.
				if (selectorSource is SelectorDatabaseSource selectorXPathSource)
				{
					// Each path becomes a runtime string that starts from the source entity of the
					// selector's container.
					string[] array = selectorXPathSource.ConstrainedBy.Select((EntityPath x) => EntityPath.ToRuntimeStringWithStartpoint(selectorSource.Container.GetSourceEntity(), x)).ToArray();
					// With no paths, constrainedBy is left out rather than written as an empty
					// array.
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
					// A null constraint, or one whose string form is empty, writes neither
					// xpathConstraint nor offlineConstraints.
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

/// <summary>
/// Writes the constraints of a plug-in widget's objects in the form a native client filters its
/// offline database by: the constraint tree IConstraintWriter writes for a nanoflow's retrieve.
/// </summary>
internal static class DatabaseConstraintHelpers
{
	/// <summary>
	/// Writes null for a constraint that is missing or has no (valid) predicates.
	/// </summary>
	public static void WriteOfflineXPathConstraints(JsonWriter writer, XPathConstraint xPathConstraint)
	{
		// The null-conditional chain makes a null constraint or a null predicate list compare
		// false, so both fall to WriteNull. The entity passed is null when the constraint has no
		// context.
		if (xPathConstraint?.Predicates?.Count > 0)
			DIContainer.ServiceLocator.ObsoleteResolve<IConstraintWriter>().Write(writer, xPathConstraint.Context?.Entity, xPathConstraint.Predicates);
		else
			writer.WriteNull();
	}

	/// <summary>
	/// The database constraints are written as the XPath constraint they make (all of them
	/// joined by "and").
	/// </summary>
	public static void WriteOfflineDatabaseConstraints(JsonWriter writer, IEnumerable<DatabaseConstraint> databaseConstraints)
	{
		// The constraints are first turned into an XPath string. It is then parsed back so that it
		// passes the same predicate check and writer as any other XPath constraint.
		var xPath = DIContainer.ServiceLocator.ObsoleteResolve<IDatabaseConstraintExporter>().GenerateXPath(databaseConstraints);
		WriteOfflineXPathConstraints(writer, XPathConstraint.FromString(xPath));
	}
}
