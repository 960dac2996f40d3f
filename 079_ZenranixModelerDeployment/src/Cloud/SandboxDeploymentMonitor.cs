/*
 * Tracks a cloud build job until it succeeds, fails or is abandoned, and reports its start and
 * outcome through events. Start raises the start event, hooks project-close and run-mode changes,
 * then hands a polling loop to BackgroundUtil.Do. Either hook sets the shared aborted flag, which
 * ends the loop and suppresses the success event.
 */
using System;
using System.Threading;
using Zenranix.Modeler.CloudConnector;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Deployment.Cloud
{
	internal class SandboxDeploymentMonitor
	{
		/// <summary>
		/// Milliseconds slept after each status that is neither Success nor Failed.
		/// </summary>
		private const int GET_BUILD_JOB_STATUS_POLLING_INTERVAL = 3000;

		private readonly IModelerGui modelerGui;
		private readonly IRunProfileManager runProfileManager;
		private readonly ICloudService cloudService;
		private readonly string jobID;

		private bool aborted;

		public SandboxDeploymentMonitor(IModelerGui modelerGui, IRunProfileManager runProfileManager, ICloudService cloudService, string jobID)
		{
			this.modelerGui = modelerGui;
			this.runProfileManager = runProfileManager;
			this.cloudService = cloudService;
			this.jobID = jobID;
		}

		public event Action SandboxDeploymentStarted;
		public event Action<Result> SandboxDeploymentFinished;

		public void Start()
		{
			if (SandboxDeploymentStarted != null)
			{
				SandboxDeploymentStarted();
			}

			modelerGui.ProjectClosed += ModelerGuiOnProjectClosed;
			runProfileManager.RunModeChanged += RunProfileManagerOnRunModeChanged;

			BackgroundUtil.Do(
				() =>
				{
					PollCloud();
					return true;
				},
				(v) =>
				{
					// An abort also makes PollCloud return normally, so this check keeps an
					// abandoned deployment from being reported as a success. No finished event is
					// raised in that case.
					if (!aborted && SandboxDeploymentFinished != null)
					{
						SandboxDeploymentFinished(Result.Success());
					}
				},
				e =>
				{
					// A Failed status, or any exception from the status call, lands here; only a
					// CloudServiceException gets the communication message.
					var message = "Whoops, something went wrong while deploying your app to the Zenranix Cloud.";
					if (e is CloudServiceException)
					{
						message = "There was a problem communicating with the cloud.";
					}
					if (SandboxDeploymentFinished != null)
					{
						SandboxDeploymentFinished(Result.Failure(message));						
					}
				}, () =>
				{
					modelerGui.ProjectClosed -= ModelerGuiOnProjectClosed;
					runProfileManager.RunModeChanged -= RunProfileManagerOnRunModeChanged;
				}
			);
		}
		
		private void RunProfileManagerOnRunModeChanged(ProjectRunMode projectRunMode)
		{
			// Only a switch to Cleaned leaves the deployment running; any other mode abandons it.
			if (projectRunMode != ProjectRunMode.Cleaned)
			{
				Abort();
			}
		}

		private void ModelerGuiOnProjectClosed(Core.IProject project, bool b)
		{
			Abort();
		}

		private void Abort()
		{
			aborted = true;
		}

		private void PollCloud()
		{
			while (!aborted)
			{
				var job = cloudService.GetBuildJobStatus(jobID);
				switch (job.Status)
				{
					case BuildJobStatus.Success:
						return;

					case BuildJobStatus.Failed:
						throw new CloudDeploymentException(job.ReasonForFailure);
				}
				Thread.Sleep(GET_BUILD_JOB_STATUS_POLLING_INTERVAL);
			}
		}
	}
}
