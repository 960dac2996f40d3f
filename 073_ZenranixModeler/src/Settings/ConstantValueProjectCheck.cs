/*
 * Project-wide check service that runs the Check of every constant value in every configuration of
 * the project, passing its injected secret manager and the problems sink.
 */
using System.Linq;
using System.Security;
using System.Threading;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
	[Service]
	internal class ConstantValueProjectCheck : Projects.Checks.IProjectCheck
	{
		private readonly ISecretManager secretManager;

		public ConstantValueProjectCheck(ISecretManager secretManager)
		{
			this.secretManager = secretManager;
		}
		
		/// <summary>
		/// Weight value reported through the project check interface.
		/// </summary>
		public int Weight => 4;
		
		public void Check(IProject project, ProjectChanges changes, IProblems problems, CancellationToken cancellationToken)
		{
			// The changes and cancellation token are not consulted; all constant values are
			// checked on every run.
			project.Settings.ConfigurationSettings.Configurations.SelectMany(c => c.ConstantValues).ForEach(c => c.Check(problems, secretManager));
		}

		public void OnProjectClosed()
		{
		}
	}
}
