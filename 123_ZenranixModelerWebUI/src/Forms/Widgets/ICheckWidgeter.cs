using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.ModelSDK.Client;

namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
	/// <summary>
	/// Responsible for mounting the check result from the server
	/// </summary>
	internal interface ICheckWidgeter
	{
		/// <summary>
		/// Checks the project's widgets, reporting progress; returns messages as strings.
		/// </summary>
		List<string> CheckWidgets(IProject project, IProgressInfo info);
	}
}
