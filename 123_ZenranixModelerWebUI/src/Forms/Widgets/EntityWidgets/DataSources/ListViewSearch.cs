using System.Collections.Generic;
using Newtonsoft.Json;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Exporter;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources
{
	/// <summary>
	/// The search of a list view's XPath source: the attributes (of the list's entity, or reached
	/// over associations) the list view's search box searches in.
	/// </summary>
	[ModelClass("Forms", "ListViewSearch", SdkName = "Pages$ListViewSearch")]
	public sealed class ListViewSearch : DocumentObject<ListViewXPathSource>
	{
		private readonly UndoAwareList<AttributePath> searchPaths;

		public ListViewSearch(ListViewXPathSource container) : base(container)
		{
			searchPaths = new UndoAwareList<AttributePath>(this);
		}

		[ModelProperty("SearchPaths", RetentionType.Model, SdkName = "searchRefs")]
		public IList<AttributePath> SearchPaths
		{
			get { return searchPaths; }
		}

		public void AddSearchPath(AttributePath searchPath)
		{
			searchPaths.Add(searchPath);
		}

		public void Clear()
		{
			searchPaths.Clear();
		}

		/// <summary>
		/// Each search attribute must be of a type the search box can match text against and must
		/// be stored (not calculated).
		/// </summary>
		public void Check(IProblems problems)
		{
			foreach (AttributePath path in SearchPaths)
			{
				IAttr attr = path.Resolve(this);
				if (attr == null)
					continue;

				if (!ListViewDatabaseSource.AllowedSearchTypes.Contains(attr.Type.GetType()))
					problems.LegacyAddError("Attribute '{0}' of type '{1}' is not allowed as search attribute.", attr.Name, Description.Type(attr.Type)).AtProperty(Container, "Search attributes");
				else if (attr.IsCalculated)
					problems.LegacyAddError("Calculated attribute '{0}' is not allowed as search attribute.", attr.Name).AtProperty(Container, "Search attributes");
			}
		}

		/// <summary>
		/// The search attributes, as paths from the list's entity.
		/// </summary>
		public void WriteSearchProperties(JsonWriter writer)
		{
			writer.WritePropertyName("searchPaths");
			writer.WriteStartArray();
			foreach (AttributePath path in SearchPaths)
				writer.WriteValue(path.ToString());
			writer.WriteEndArray();
		}
	}
}
