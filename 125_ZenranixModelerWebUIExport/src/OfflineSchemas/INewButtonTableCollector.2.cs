/*
 * Declares a contract that yields a sequence of strings for a starting page and a user role.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

namespace Zenranix.Modeler.WebUI.Export.OfflineSchemas
{
	internal interface INewButtonTableCollector
	{
		IEnumerable<string> Collect(Page startingPoint, UserRoleIdentifier roleId);
	}
}
