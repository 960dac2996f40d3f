/*
 * Records which configuration object is active when a snapshot is taken. Later it compares that
 * object with the current one to decide whether a running project can be updated in place. Calls
 * are expected in the order TakeSnapshot, CalculateChanges, CanUpdateRunningProject. Reset clears
 * both fields.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Deployment.Local.Optimizations
{
	[Service]
	internal class ConfigurationSnapshot : ISnapshot
	{
		private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Null until TakeSnapshot runs and again after Reset.
		/// </summary>
		private IConfiguration activeConfiguration;
		private bool configurationChanged;

		public bool TakeSnapshot( IProject project, IProgressInfo progressInfo = null )
		{
			activeConfiguration = project.Settings.ConfigurationSettings.ActiveConfiguration;
			return true;
		}

		public void Reset()
		{
			activeConfiguration = null;
			configurationChanged = false;
		}

		public bool CalculateChanges( IProject project, IProgressInfo progressInfo = null )
		{
			// Without a prior snapshot, no comparison is possible and false is returned.
			if ( activeConfiguration == null )
			{
				logger.Debug( "Cannot calculate changes, because activeConfiguration is not set" );
				return false;
			}

			// Compares by reference, so a different configuration object counts as a change even
			// if its values are the same.
			configurationChanged = !ReferenceEquals( activeConfiguration, project.Settings.ConfigurationSettings.ActiveConfiguration );
			return true;
		}

		public bool CanUpdateRunningProject( IProject project )
		{
			if ( configurationChanged )
			{
				logger.Debug( "Cannot update running project, because active configuration changed" );
				return false;
			}
			return true;
		}

		/// <summary>
		/// The configuration never makes the project jar stale.
		/// </summary>
		public bool IsProjectJarUpToDate( IProject project )
		{
			return true;
		}
	}
}
