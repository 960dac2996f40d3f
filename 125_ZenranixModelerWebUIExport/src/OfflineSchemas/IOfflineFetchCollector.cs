/*
 * Contract for turning data source descriptions into offline fetch instructions, resolving model
 * elements through the project reached from the given context.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Database;
using static Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Database.OfflineSchema;

namespace Zenranix.Modeler.WebUI.Export.OfflineSchemas
{
	internal interface IOfflineFetchCollector
	{
		IEnumerable<OfflineSchemaFetchInstruction> CollectFetches(IEnumerable<DataSourceInfo> dataSourceInfos, IHasContext resolveContext);
	}
}
