/*
 * Exports a project's theme and returns a sequence of strings.
 */
using Zenranix.Modeler.Core;
using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.Deployment
{
	public interface IThemeExporter
	{
		IEnumerable<string> Export(IProject project);
	}
}
