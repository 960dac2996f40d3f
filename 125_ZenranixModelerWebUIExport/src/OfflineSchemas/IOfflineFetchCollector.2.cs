/*
 * Declares the contract that turns data source infos into offline schema fetch instructions, using
 * the given context object when they are resolved.
 */
using System.Collections.Generic;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.WebUI.DatabaseRetrieval;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Database.OfflineSchema;

namespace Zenranix.Modeler.WebUI.Export.OfflineSchemas
{
	internal interface IOfflineFetchCollector
	{
		IEnumerable<OfflineSchemaFetchInstruction> CollectFetches(IEnumerable<DataSourceInfo> dataSourceInfos, IHasContext resolveContext);
	}
}
