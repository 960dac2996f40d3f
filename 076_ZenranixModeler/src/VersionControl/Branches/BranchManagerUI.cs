/*
 * Opens the branch manager dialog for a project and returns the working copy the form reports for
 * checkout. The constructor null-checks eight services and keeps them only to pass into each new
 * BranchManagerForm. When the Sprintr connector recognizes the project path as its own, sign-in
 * must succeed before the form is shown.
 */
using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Sprintr;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Common;

namespace Zenranix.Modeler.VersionControl.Branches
{
	internal interface IBranchManagerUI
	{
		IWorkingCopy OpenBranchManager(IProject project);
	}

	[Service]
	class BranchManagerUI : IBranchManagerUI
	{
		[NotNull]
		private readonly ISignInManager signInManager;
		[NotNull]
		private readonly Zenranix.Modeler.SprintrConnector.ISprintrConnector sprintrConnector;
		[NotNull]
		private readonly IModelerSettingsManager modelerSettingsManager;
		[NotNull]
		private readonly IDialogs dialogs;
		[NotNull]
		private readonly ISvnConnectorFactory svnConnectorFactory;
		[NotNull]
		private readonly IWorkingCopyFactory workingCopyFactory;
		[NotNull]
		private readonly ISprintrConnectorUI sprintrConnectorUI;
		[NotNull]
		private readonly IProgressDialog progressDialog;

		public BranchManagerUI([NotNull] ISignInManager signInManager, [NotNull] Zenranix.Modeler.SprintrConnector.ISprintrConnector sprintrConnector, [NotNull] IModelerSettingsManager modelerSettingsManager, [NotNull] IDialogs dialogs, [NotNull] ISvnConnectorFactory svnConnectorFactory, [NotNull] IWorkingCopyFactory workingCopyFactory, [NotNull] ISprintrConnectorUI sprintrConnectorUI, [NotNull] IProgressDialog progressDialog)
		{
			if (signInManager == null)
			{
				throw new ArgumentNullException("signInManager");
			}
			if (sprintrConnector == null)
			{
				throw new ArgumentNullException("sprintrConnector");
			}
			if (modelerSettingsManager == null)
			{
				throw new ArgumentNullException("modelerSettingsManager");
			}
			if (dialogs == null)
			{
				throw new ArgumentNullException("dialogs");
			}
			if (svnConnectorFactory == null)
			{
				throw new ArgumentNullException("svnConnectorFactory");
			}
			if (workingCopyFactory == null)
			{
				throw new ArgumentNullException("workingCopyFactory");
			}
			if (sprintrConnectorUI == null)
			{
				throw new ArgumentNullException("sprintrConnectorUI");
			}
			if (progressDialog == null)
			{
				throw new ArgumentNullException("progressDialog");
			}

			this.signInManager = signInManager;
			this.sprintrConnector = sprintrConnector;
			this.modelerSettingsManager = modelerSettingsManager;
			this.dialogs = dialogs;
			this.svnConnectorFactory = svnConnectorFactory;
			this.workingCopyFactory = workingCopyFactory;
			this.sprintrConnectorUI = sprintrConnectorUI;
			this.progressDialog = progressDialog;
		}


		/// <summary>
		/// Returns null when a required sign-in is refused; otherwise returns the form's
		/// WorkingCopyToCheckout, read after the dialog call returns.
		/// </summary>
		public IWorkingCopy OpenBranchManager(IProject project)
		{
			// A null project sends a null path to IsSprintrProject. Because && short-circuits,
			// SignIn is called only when that check is true, so other projects open without a
			// sign-in prompt.
			if (sprintrConnector.IsSprintrProject(project != null ? project.FilePath : null) && !signInManager.SignIn())
			{
				return null;
			}

			// A new form is built on every call, so no selection carries over between openings.
			var form = new BranchManagerForm(sprintrConnectorUI, signInManager, dialogs, svnConnectorFactory, workingCopyFactory, modelerSettingsManager, sprintrConnector, progressDialog, project);
			FormSpecUtil.ShowDialog(form);

			return form.WorkingCopyToCheckout;
		}
	}
}
