/*
 * Service that implements IVersionControlForms by opening the history, revision picker, revisions
 * and changes-on-disk forms, and by creating the settings form part. The constructor only stores
 * the injected services. The history and revisions forms find the checkout again on each call,
 * through localCheckoutFactory.TryCreate on the current project's file path. The changes-on-disk
 * form is opened only when the status cache holds a value.
 */
using System;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Git.Settings;
using Zenranix.Modeler.VersionControl.Status;
using Panel = Eto.Forms.Panel;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
	[Service]
	class VersionControlForms : IVersionControlForms
	{
		readonly ILocalCheckoutFactory localCheckoutFactory;
		readonly IProjectManager projectManager;
		readonly IOptionProvider optionProvider;
		readonly IVersionControlManager versionControlManager;
		readonly IVersionControlErrorManager versionControlErrorManager;
		readonly IGitSettingsManager gitSettingsManager;
		readonly IMarketRestrictions marketRestrictions;
		readonly IStatusCacheManager statusCacheManager;

		public VersionControlForms(
			ILocalCheckoutFactory localCheckoutFactory,
			IProjectManager projectManager,
			IOptionProvider optionProvider,
			IVersionControlManager versionControlManager,
			IVersionControlErrorManager versionControlErrorManager,
			IGitSettingsManager gitSettingsManager,
			IStatusCacheManager statusCacheManager,
			IMarketRestrictions marketRestrictions)
		{
			this.localCheckoutFactory = localCheckoutFactory;
			this.projectManager = projectManager;
			this.optionProvider = optionProvider;
			this.versionControlManager = versionControlManager;
			this.versionControlErrorManager = versionControlErrorManager;
			this.gitSettingsManager = gitSettingsManager;
			this.marketRestrictions = marketRestrictions;
			this.statusCacheManager = statusCacheManager;
		}

		public void ShowHistoryForm(bool isSprintrProject)
		{
			// The project is passed through ObjectUtil.ThrowIfNull, and the Value of TryCreate's
			// result is deconstructed into the repository and the branch line.
			var (remoteRepository, branchLine) = localCheckoutFactory.TryCreate(ObjectUtil.ThrowIfNull(projectManager.Project).FilePath).Value;
			new HistoryForm(remoteRepository, branchLine, isSprintrProject).Show();
		}

		/// <summary>
		/// Same lookup as the overload above, but the storage unit is also passed to HistoryForm.
		/// </summary>
		public void ShowHistoryForm(IStorageUnit unit, bool isSprintrProject)
		{
			var (remoteRepository, branchLine) = localCheckoutFactory.TryCreate(ObjectUtil.ThrowIfNull(projectManager.Project).FilePath).Value;
			new HistoryForm(remoteRepository, branchLine, unit, isSprintrProject).Show();
		}

		/// <summary>
		/// When Show returns false the result is a cancel. Otherwise the result wraps the commit of
		/// the selected entry. checkCommit is passed through and defaults to null.
		/// </summary>
		public SelectorResult<ICommitInfo> ShowSelectRevisionForm(IRemoteRepository remoteRepository, IRevLine branchLine, bool isSprintrProject, Func<ICommitInfo, bool> checkCommit = null)
		{
			var form = new SelectRevisionForm(remoteRepository, branchLine, isSprintrProject, checkCommit);
			if (!form.Show())
				return SelectorResult.Cancel<ICommitInfo>();
			return SelectorResult.New(form.SelectedCommit.Commit);
		}

		/// <summary>
		/// The start and end revisions are passed unchanged to RevisionsForm.
		/// </summary>
		public void ShowRevisionsForm(Revision start, Revision end, bool isSprintrProject)
		{
			var (remoteRepository, branchLine) = localCheckoutFactory.TryCreate(ObjectUtil.ThrowIfNull(projectManager.Project).FilePath).Value;
			new RevisionsForm(remoteRepository, branchLine, start, end, isSprintrProject).Show();
		}

		/// <summary>
		/// When the cache holds no value the method returns without showing anything or reporting
		/// it. The project is checked with ObjectUtil.ThrowIfNull only when the form is built.
		/// </summary>
		public void ShowChangesOnDiskForm()
		{
			if (statusCacheManager.Cache.TryGetValue(out var cache))
			{
				var form = new RevChangesOnDiskForm(versionControlManager, versionControlErrorManager, cache, ObjectUtil.ThrowIfNull(projectManager.Project));
				form.Show();
			}
		}

		/// <summary>
		/// Returns a new settings part on each call, built from the given settings and the stored
		/// Git settings, option and market-restriction services.
		/// </summary>
		public IVersionControlSettingsFormPart CreateVersionControlSettingsFormPart(ModelerSettings modelerSettings)
		{
			return new View.VersionControlSettingsFormPart(modelerSettings, gitSettingsManager, optionProvider, marketRestrictions);
		}
	}
}
