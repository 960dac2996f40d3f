/*
 * Final Cloud Foundry wizard step. It tells the user the app still needs configuring, with text
 * that depends on whether the app was just created, and links to a help page. On finish it copies
 * the values gathered in the shared wizard state into the wizard's settings object.
 */
using Zenranix.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Wizards;
using Zenranix.Modeler.Utility.Help;
using System;

namespace Zenranix.Modeler.Deployment.CloudFoundry
{
	internal class CloudFoundryConfigureAppWizardStep : CloudFoundrySettingsWizardStep, IFinalWizardForm
	{
		private readonly IHelpPageOpener helpPageOpener;
		private readonly CloudFoundrySettingsWizardState state;

		/// <summary>
		/// Both arguments are required, and a null one throws ArgumentNullException.
		/// </summary>
		public CloudFoundryConfigureAppWizardStep( [NotNull] IHelpPageOpener helpPageOpener, [NotNull] CloudFoundrySettingsWizardState state )
		{
			if ( helpPageOpener == null )
			{
				throw new ArgumentNullException( nameof( helpPageOpener ) );
			}

			if ( state == null )
			{
				throw new ArgumentNullException( nameof( state ) );
			}

			this.helpPageOpener = helpPageOpener;
			this.state = state;
		}

		protected override void CollectStepControls( IGroup grp )
		{
			grp.AddLabel( "Please configure your app." ).BoldFontStyle( true )
				.Margin( top: 24, left: 0, bottom: 6, right: 6 );
			// A newly created app is told it must be configured now. An existing app is told only
			// that it may need configuring.
			if ( state.IsAppNew )
			{
				grp.AddLabel( "You have successfully created an app. Before deploying, your app still needs to be configured." );
			}
			else
			{
				grp.AddLabel( "If you have not done so already, your app needs to be configured for first time use." );
			}
			grp.AddLabel( "Please refer to the How To for instructions." );
			grp.AddHelpPageLink( "How to deploy a Zenranix app to Cloud Foundry", "deploying-a-zenranix-app-to-cloud-foundry" );
		}

		/// <summary>
		/// Copies every gathered value into state.Settings. The buildpack's selected entry is
		/// copied, not the list. It always returns true, so this step never blocks finishing.
		/// </summary>
		public bool OnFinish()
		{
			state.Settings.ApiEndpoint = state.ApiEndpoint;
			state.Settings.AccountUserName = state.AccountUserName;
			state.Settings.AccountPassword = state.AccountPassword;
			state.Settings.Organization = state.OrganizationName;
			state.Settings.Space = state.SpaceName;
			state.Settings.App = state.AppName;
			state.Settings.Buildpack = state.Buildpack.Selected;

			return true;
		}
	}
}
