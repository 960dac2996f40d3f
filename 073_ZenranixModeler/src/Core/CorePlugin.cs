/*
 * Registers three global variables with the global variable registry when the plug-in initializes,
 * after the base initialization has run: "currentSession", "currentUser" and "latestError". Each
 * is typed as an object of the matching system-module entity.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core
{
	[Service]
	public class CorePlugin : PluginBase<CorePlugin>
	{
		/// <summary>
		/// Initializes the plug-in.
		/// </summary>
		public override void Init()
		{
			base.Init();
			// Each Add call takes a factory that ignores its argument. The third argument is true
			// for the two session and user variables and false for "latestError".
			PluginBase<GlobalVariableRegistry>.Instance.Add(p => new Variable("currentSession", DataType.Object(SystemModule.SessionId), true));
			PluginBase<GlobalVariableRegistry>.Instance.Add(p => new Variable("currentUser", DataType.Object(SystemModule.UserId), true));
			PluginBase<GlobalVariableRegistry>.Instance.Add(p => new Variable("latestError", DataType.Object(SystemModule.ErrorId), false));
		}
	}
}
