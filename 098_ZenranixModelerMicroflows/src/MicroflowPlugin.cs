/*
 * A service plugin whose Init registers three global variables in the injected registry: the
 * session, the user and the latest error.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows {
	[Service]
	class MicroflowPlugin : PluginBase<MicroflowPlugin> {
		private readonly GlobalVariableRegistry globalVariableRegistry;

		public MicroflowPlugin(GlobalVariableRegistry globalVariableRegistry) {
			this.globalVariableRegistry = globalVariableRegistry;
		}

		public override void Init() {
			// The base initialisation runs before the variables are registered.
			base.Init();
			// The factories ignore their argument, so every document gets the same three
			// variables. latestError is registered without allowChanges.
			this.globalVariableRegistry.Add(p => new Variable("currentSession", DataType.Object(SystemModule.SessionId), allowChanges: true));
			this.globalVariableRegistry.Add(p => new Variable("currentUser", DataType.Object(SystemModule.UserId), allowChanges: true));
			this.globalVariableRegistry.Add(p => new Variable("latestError", DataType.Object(SystemModule.ErrorId)));
		}
	}
}
