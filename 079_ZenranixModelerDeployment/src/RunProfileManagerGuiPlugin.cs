/*
 * GUI plugin that runs the run profile manager's Init when the plugin host initialises plugins. A
 * null manager throws ArgumentNullException.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Deployment
{
	[Service]
	public class RunProfileManagerGuiPlugin : GuiPluginBase
	{
		private readonly IRunProfileManager runProfileManager;

		public RunProfileManagerGuiPlugin( [NotNull] IRunProfileManager runProfileManager )
		{
			if ( runProfileManager == null )
			{
				throw new ArgumentNullException( nameof( runProfileManager ) );
			}

			this.runProfileManager = runProfileManager;
		}

		public override void Init()
		{
			// The manager is initialised only through this call, at plugin initialisation.
			runProfileManager.Init();
		}
	}
}
