/*
 * For a given project, supplies the forms to export as IFormBase objects.
 */
using System.Collections.Generic;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;

namespace Zenranix.Modeler.WebUI.Forms.Exporter
{
	public interface IChangedFormsProvider
	{
		IEnumerable<IFormBase> GetFormsToExport(IProject project);
	}
}
