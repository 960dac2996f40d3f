/*
 * Feeds OQL query text to text search: for each AppStore and user module, every DataSet document
 * found by FolderUtil is checked, and those whose source is an OQL source holding a query pass the
 * query text to the match callback.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataStorage
{
	[Service]
	public class FindTextInOqls : IFindTextQuery
	{
		public string Name
		{
			get
			{
				return "OQL Queries";
			}
		}

		public void PerformQuery(IProject project, Action<IDocumentObject, string> match)
		{
			foreach (IModule module in project.GetModules(ModuleCategory.AppStoreAndUser))
			{
				foreach (DataSet documents in FolderUtil.GetDocuments<DataSet>(module, false))
				{
					FindTextInOqls.HandleDataSet(match, documents);
				}
			}
		}

		public float Weight
		{
			get
			{
				return 8f;
			}
		}

		private static void HandleDataSet(Action<IDocumentObject, string> match, DataSet dataSet)
		{
			OqlDataSetSource oqlDataSetSource = dataSet.Source as OqlDataSetSource;
			// Data sets with another kind of source, or an OQL source with no query, produce no
			// callback.
			if (oqlDataSetSource?.Query != null)
			{
				match(dataSet, oqlDataSetSource.Query.ToString());
			}
		}
	}
}
