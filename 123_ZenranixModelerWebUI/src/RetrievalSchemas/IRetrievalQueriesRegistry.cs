using System.Collections.Generic;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Exporter;

namespace Zenranix.Modeler.WebUI.RetrievalSchemas
{
	/// <summary>
	/// Stores generated retrieval schemas to prevent duplicate forms
	/// </summary>
	public interface IRetrievalQueriesRegistry
	{
		/// <summary>
		/// Queries registered since the last Clear.
		/// </summary>
		IEnumerable<RetrievalQuery> Queries { get; }

		/// <summary>
		/// Removes all registered queries.
		/// </summary>
		void Clear();

		/// <summary>
		/// Retrieval queries are stored in the registry to be retrieved later by the query name.
		/// </summary>
		string Register(DataSource source, IExportContext context);
	}
}
