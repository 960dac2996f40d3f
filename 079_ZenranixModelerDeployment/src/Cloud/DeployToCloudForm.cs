/*
 * Dialog spec that collects the branch, the new version and the description for a cloud
 * deployment, using a versioned control built from the project. It also shows the destination app
 * and licensee as read-only fields. The settings properties read straight from that control, so
 * they hold the user's input only after the dialog has been shown.
 */
using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.Utility.Help;
using Zenranix.Modeler.CloudConnector;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.Deployment.Cloud
{
	internal class DeployToCloudForm : DefaultFormSpec, IDeployToCloudSettings
	{
		private readonly IApp app;

		private readonly VersionedMdaControl versionedMdaControl;

		/// <summary>
		/// checkCommit is passed on to the control factory, which decides how the control uses it.
		/// </summary>
		public DeployToCloudForm( IVersionedMdaControlFactory versionedMdaControlFactory, IProject project, IApp app, Func<ICommitInfo, bool> checkCommit )
		{
			this.app = app;

			this.versionedMdaControl = versionedMdaControlFactory.Create( project, checkCommit );
		}

		public ILocalGitBranch Branch
		{
			get { return versionedMdaControl.Branch; }
		}

		public MdaVersion NewVersion
		{
			get { return versionedMdaControl.Version; }
		}

		public string Description
		{
			get { return versionedMdaControl.Description; }
		}

		public override string Title
		{
			get { return "Deploy to the cloud"; }
		}

		public override int Width
		{
			get { return 640; }
		}

		public override string HelpPageName
		{
			get { return "deploy-to-the-cloud-dialog"; }
		}

		public override string OkButtonCaption
		{
			get { return "Deploy"; }
		}

		public bool ShowDialog()
		{
			// If the control fails to initialise, the dialog is never shown and the result is the
			// same as the user cancelling.
			if ( !versionedMdaControl.Init() )
			{
				return false;
			}

			return DialogUtils.ShowEtoDialog( this );
		}

		public override void OnShown( IUIFrameworkForm form )
		{
			versionedMdaControl.OnShown( form );
		}

		public override void CollectControls( IGroup grp, IUIFrameworkForm uiForm )
		{
			versionedMdaControl.CollectControls( grp );

			GroupBoxSpec destinationGroup = grp.AddGroupBox( "Destination" );

			destinationGroup.AddTextBox( "App", readOnly: true )
				.Get( () => app.Name );

			destinationGroup.AddTextBox( "Licensee", readOnly: true )
				.Get( () => app.LicenseeName ?? "(none)" );
		}
	}
}
