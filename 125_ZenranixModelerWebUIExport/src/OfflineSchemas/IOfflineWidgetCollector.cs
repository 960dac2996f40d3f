/*
 * Declares how data source infos are collected from a page for a user role; OfflineWidgetCollector
 * implements it.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

namespace Zenranix.Modeler.WebUI.Export.OfflineSchemas
{
	internal interface IOfflineWidgetCollector
	{
		IEnumerable<DataSourceInfo> Collect(Page startingPoint, UserRoleIdentifier roleId);
	}
}
