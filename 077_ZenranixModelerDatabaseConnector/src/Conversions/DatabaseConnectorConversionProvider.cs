/*
 * Registers a one-time project conversion that moves each database query's single legacy table
 * mapping into its list of table mappings. The provider returns one TableMappingConversion, which
 * walks every DatabaseConnection document outside App Store modules and rewrites the queries that
 * still carry an old mapping.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DatabaseConnector.Conversions;
#pragma warning disable 1591

[Service]
public class DatabaseConnectorConversionProvider : IOneTimeConversionProvider {

	// Convert each query's single tableMapping to use the tableMappings list
	public IEnumerable<IOneTimeConversion> Conversions {
		get {			
			return new List<IOneTimeConversion> {
				new TableMappingConversion()
			};
		}
	}

	public int Weight { get => 1; }
}

internal class TableMappingConversion : OneTimeConversionBase {

	public override string Name { get { return "TableMappingConversion"; } }

	public override void Convert(IProject project) {
		project.GetDocuments<DatabaseConnection>(ModuleTypeFilter.All, AppStoreModuleFilter.NotFromAppStore).ForEach(this.Convert);
	}

	private void Convert(DatabaseConnection databaseConnection) {
		if (databaseConnection.Queries != null) {
			foreach (DatabaseQuery databaseQuery in databaseConnection.Queries) {
				if (databaseQuery.OldTableMapping != null) {
					databaseQuery.TableMappings.Add(databaseQuery.OldTableMapping);
					// The old mapping is cleared right after it is copied, so a later pass skips
					// this query instead of adding the same mapping a second time.
					databaseQuery.OldTableMapping = null;
					FixIDs(databaseQuery);
				}
			}
		}
	}
}
#pragma warning restore 1591
