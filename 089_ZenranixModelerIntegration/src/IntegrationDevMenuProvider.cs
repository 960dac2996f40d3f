/*
 * Adds an "Integration" entry to the developer menu with two commands. One regenerates the
 * runtime's Java model classes from the type cache into a runtime folder. The other opens the web
 * services documentation page of the active configuration in a browser.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Runtime.ModelGeneration;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Adds a Menu Item to menu Dev named Integration.
	/// It contains a submenu to generate the the java model classes of the runtime.
	/// </summary>
	[Export(typeof(IDevMenuProvider))]
	internal class IntegrationDevMenuProvider : IDevMenuProvider
	{
		public IEnumerable<ToolStripItem> CreateItems()
		{
			// Sub-items are materialised with ToArray because the menu item constructor needs an
			// array.
			yield return new ToolStripMenuItem("Integration", null, CreateSubItems().ToArray());
		}

		private static IEnumerable<ToolStripItem> CreateSubItems()
		{
			yield return DevMenuPlugin.CreateItem("Generate Integration Runtime model classes", Keys.None, GenerateJavaModelClasses);
			yield return DevMenuPlugin.CreateItem("Show web services documentation page", Keys.None, OpenWsDoc);
		}

		private static void GenerateJavaModelClasses()
		{
		    var thisAssembly = Assembly.GetExecutingAssembly();
			// The relative runtime folder depends on whether the assembly path contains "install";
			// both paths are relative, so they resolve against the process's current directory.
			var runtimePath = thisAssembly.Location.Contains("install") ? @"..\..\runtime" : @"..\..\..\..\..\integration\runtime";

		    Dialogs.ProgressDo(true, false, info => ModelGenerator.Generate(Database.TypeCache, runtimePath, Assembly.GetExecutingAssembly(), info));
		}

		private static void OpenWsDoc()
		{
			// The trailing slash is ensured so the appended segment joins the root URL correctly.
			string absUri = ModelerGui.Instance.Project.Settings.ConfigurationSettings.ActiveConfiguration.ApplicationRootUrl.EnsureEndsWith("/");
			absUri += "ws-doc/";
			BrowserUtil.OpenUrl(absUri);
		}
	}
}
