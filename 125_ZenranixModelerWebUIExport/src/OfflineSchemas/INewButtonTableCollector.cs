/*
 * Contract for gathering the names of the entities that New buttons reachable from a page create,
 * as seen under a given user role.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.NewButtons;
using Zenranix.Modeler.WebUI.Visitors;
using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.Export.OfflineSchemas
{
	internal interface INewButtonTableCollector
	{
		IEnumerable<string> Collect(Page startingPoint, UserRoleIdentifier roleId);
	}
}
