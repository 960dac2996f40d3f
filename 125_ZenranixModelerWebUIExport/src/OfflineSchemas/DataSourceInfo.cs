/*
 * Immutable description of one data source for offline export: the entity path it reads, its
 * database constraints, whether it lists objects, and its enclosing data source.
 */
using System.Collections.Generic;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Database;

namespace Zenranix.Modeler.WebUI.Export.OfflineSchemas
{
	internal class DataSourceInfo
	{
		public EntityPath EntityPath { get; private set; }
		public IEnumerable<DatabaseConstraint> Constraints { get; private set; }
		public bool IsList { get; private set; }
		/// <summary>
		/// Enclosing data source, or null at the top; fetch collection walks this chain.
		/// </summary>
		public DataSourceInfo Context { get; private set; }

		public DataSourceInfo(EntityPath entityPath, IEnumerable<DatabaseConstraint> constraints, bool isList, DataSourceInfo context)
		{
			EntityPath = entityPath;
			Constraints = constraints;
			IsList = isList;
			Context = context;
		}
	}
}
