/*
 * Shows a dialog that lists the commit history of one branch line page by page, with details of
 * the chosen commit. Show signs in first for Sprintr projects, loads the first page through
 * RetrieveCommitHistory, selects the first loaded commit and opens the dialog. The "Show more"
 * button calls RetrieveCommitHistory again to append the next page to the shared commits list.
 * After each page, UpdateVersionChanged rescans that list and flags version changes, which drive
 * the grid's change icons and tooltips. Subclasses set the range, paging and filters through
 * protected fields, and react to row activation and row colours through virtual members.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Security.Authentication;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Sprintr;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Utility.Processes;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Modeler.VersionControl.Api.RevisionMetadata;
using Zenranix.Modeler.VersionControl.Api;
using DpiUtil = Zenranix.Modeler.Theming.DpiUtil;

namespace Zenranix.Modeler.VersionControl
{
	/// <summary>
	/// Subclasses set start, end, pageSizeOption, filterCommit and checkCommit before Show, because
	/// Show's first retrieval reads them.
	/// </summary>
	internal abstract class BaseRevisionsForm : DefaultFormSpec
    {
        private readonly ISignInManager signInManager = ServiceLocator.Resolve<ISignInManager>();
        private readonly IFileCompareTool fileCompareTool = ServiceLocator.Resolve<IFileCompareTool>();
        private readonly IProcessRunner processRunner = ServiceLocator.Resolve<IProcessRunner>();
        private readonly IVersionControlManager versionControlManager = ServiceLocator.Resolve<IVersionControlManager>();
        private readonly IVersionControlErrorManager versionControlErrorManager = ServiceLocator.Resolve<IVersionControlErrorManager>();
        private readonly IMarketRestrictions marketRestrictions = ServiceLocator.Resolve<IMarketRestrictions>();
        private readonly IRemoteRepository remoteRepository;
        private readonly Branches.IRevLine branchLine;
        /// <summary>
        /// Empty when the project manager has no open project; the history request then carries no
        /// project directory.
        /// </summary>
        private readonly Option<IProject> project;

        private readonly bool isSprintrProject;

        /// <summary>
        /// Commits kept in the order the history operation returns them. The revisions grid reads
        /// this list through a lambda, so pages appended here reach the grid.
        /// </summary>
        protected IList<VersionControl.View.CommitViewModel> commits;
        /// <summary>
        /// Optional filter applied to each retrieved page; null keeps every commit. Rejected
        /// commits still count toward the page size, so a page can show fewer rows than
        /// pageSizeOption.
        /// </summary>
        protected Func<ICommitInfo, bool> filterCommit;
        /// <summary>
        /// Optional check on the selected commit; when it returns false, the grid reports the
        /// "Please select a revision" blocking error.
        /// </summary>
        protected Func<ICommitInfo, bool> checkCommit;

        /// <summary>
        /// True when the last retrieved page held one item beyond the page size, meaning older
        /// commits remain.
        /// </summary>
        private bool canShowMore;

        private static readonly Image changesDiskIcon = Modeler.Theming.Icons.RevChangesDisk;
        private static readonly Image changesModelIcon = Modeler.Theming.Icons.RevChangesModel;
        private static readonly Image changesVersionIcon = Modeler.Theming.Icons.RevChangesVersion;

        /// <summary>
        /// History range sent with each request: paging moves start to the last loaded revision,
        /// while end stays fixed.
        /// </summary>
        protected Revision start = Revision.Head;
        protected Revision end = Revision.Root;
        /// <summary>
        /// Commits shown per page. None requests the whole range at once, leaves canShowMore false
        /// and hides the "Show more" button; a page size of zero also hides the button.
        /// </summary>
        protected Option<int> pageSizeOption = Option.Some(25);

        protected BaseRevisionsForm(IRemoteRepository remoteRepository, Branches.IRevLine branchLine, bool isSprintrProject)
        {
            this.remoteRepository = remoteRepository;
            this.branchLine = branchLine;
            this.isSprintrProject = isSprintrProject;
            var projectManager = ServiceLocator.Resolve<IProjectManager>();
            this.project = Option.From(projectManager.Project);
            this.commits = new List<VersionControl.View.CommitViewModel>();
            // Starts on the empty sentinel; the selection tracker and Show also fall back to it,
            // so SelectedCommit is never null for the detail tabs' lambdas.
            this.SelectedCommit = VersionControl.View.CommitViewModel.EMPTY_COMMIT;
        }

        public VersionControl.View.CommitViewModel SelectedCommit { get; private set; }

        public override string HelpPageName { get { return "history-dialog"; } }

        public override int Width
        {
            get
            {
                return 800;
            }
        }

        public override string CancelButtonCaption
        {
            get
            {
                return "Close";
            }
        }

        /// <summary>
        /// Requests one page of history, wraps it in view models numbered after the existing ones
        /// and appends it to commits. On error it reports through the error manager and returns
        /// false. Example with page size 25: the first call asks for 26, gets 26, sets canShowMore
        /// and keeps 25. The next call starts at the 25th commit and asks for 27. It drops that
        /// repeated commit, and of the remaining 26 again keeps 25.
        /// </summary>
        private bool RetrieveCommitHistory(bool firstPage = true)
        {
            // Since a result is Revision -> InclusiveRange, the last item is the same as the first in the other results.
            // Therefore we're removing the first from the list, and for the start revision we're using the last one.
            if (!firstPage)
            {
                // Falls back to the current start when nothing is loaded, so the request repeats
                // from the same point.
                start = commits.LastOrDefault()?.Commit?.Revision ?? start;
            }

            // The fetch runs under a progress display whose text comes from the overridable
            // RetrieveItemsMessage.
            var result = ProgressUtil.Do(RetrieveItemsMessage, () =>
            {
                var operation = this.versionControlManager.GetOperation<IGetCommitHistoryOperation>(this.remoteRepository.VersionControlSystem);

                var requestPageSize = (Option<int>)Option.None;
                if (pageSizeOption.TryGetValue(out var pageSize))
                {
                    // One extra item signals that more exist; later pages need a second extra for
                    // the repeated start commit.
                    requestPageSize = Option.Some(firstPage ? pageSize + 1 : pageSize + 2);
                }

                // The built request takes the Git branch and no filter: filterCommit is applied to the pages below.
                var request = new CommitHistoryRequest(
                    this.branchLine as Api.Branches.IGitBranch,
                    this.project.Select(p => p.ProjectDir),
                    requestPageSize,
                    this.start,
                    Option.Some(end),
                    null);
                return operation.Execute(request);
            });

            if (result.IsError(out var error))
            {
                this.versionControlErrorManager.HandleErrorInteractive(error);
                return false;
            }

            var commitsCount = this.commits.Count;
            // Sort indices continue from the current count, so sorting the Revision column by
            // SortIndex keeps retrieval order across pages. On later pages, the removed first item
            // leaves one index unused.
            var newItems = result.OkValue.Select((v, index) => new VersionControl.View.CommitViewModel(v, index + commitsCount)).ToList();

            // The page includes the start revision. If this isn't the first page we have to remove it...
            if (!firstPage && newItems.Any())
            {
                newItems.RemoveAt(0);
            }

            // If the result is larger than the page size, we have one extra, which isn't shown to the user, but does indicate there are more results to retrieve.
            this.canShowMore = this.pageSizeOption.HasValue
                && newItems.Count > this.pageSizeOption.Value;

            // The hidden extra item is dropped before filtering, so filterCommit never decides
            // whether more pages exist.
            this.commits.AddRange((this.canShowMore
                ? newItems.SkipLast()
                : newItems).Where(c => this.filterCommit == null || this.filterCommit(c.Commit)));

            this.UpdateVersionChanged();

            return true;
        }

        /// <summary>
        /// Walks the loaded commits from the last list item to the first and sets VersionChanged on
        /// a commit whose ModelerVersion differs from the item just after it in the list. Example:
        /// versions 9.1, 9.0, 9.0 from first to last item flag only the first. The last item has
        /// nothing to compare with, so it can be flagged only after a later page appends more
        /// commits; that is why the whole list is rescanned. Flags are only set here, never
        /// cleared.
        /// </summary>
        private void UpdateVersionChanged()
        {
            // find version changes in loaded commits
            string previousModelVersion = null;
            for (var i = this.commits.Count - 1; i >= 0; i--)
            {
                var commit = this.commits[i].Commit;

                if (previousModelVersion != null && previousModelVersion != commit.Metadata.ModelerVersion)
                {
                    commit.VersionChanged = true;
                }

                previousModelVersion = commit.Metadata.ModelerVersion;
            }
        }

        /// <summary>
        /// Backs the revisions grid's blocking validation: fails when nothing is selected or when
        /// checkCommit rejects the selected commit.
        /// </summary>
        private bool ValidateSelection()
        {
            if (this.SelectedCommit == VersionControl.View.CommitViewModel.EMPTY_COMMIT)
            {
                return false;
            }

            if (this.checkCommit != null && !this.checkCommit(SelectedCommit.Commit))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds a header with the branch icon and caption, then a split view. The top holds the
        /// revisions grid and an optional "Show more" button; the bottom holds detail tabs for the
        /// selected commit. The tabs read SelectedCommit through lambdas, so they follow the
        /// selection the grid writes back through PointerUtil.
        /// </summary>
        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var header = grp.AddTable();
            var branchIconColumn = header.AddColumn(20, true);
            branchIconColumn.AddIcon(VersionControlViewUtil.GetBranchIcon(this.branchLine).ToEtoImage());
            var branchLabelColumn = header.AddColumn(1, false);
            branchLabelColumn.AddLabel(this.branchLine.Caption, 2, false);

            var split = grp.AddSplitContainer();
            split.FirstPanel.AddGroupBox("Revisions")
                .AddGrid("Revisions", () => commits, config => InitRevisionsGrid(config, uiForm), 200)
                .Resizable(true)
                .TrackSelection(PointerUtil.New(() => this.SelectedCommit, v => this.SelectedCommit = v ?? VersionControl.View.CommitViewModel.EMPTY_COMMIT))
                .Validate(() => Validation.BlockingError(ValidateSelection(), "Please select a revision"));

            // The enabled state is computed once, when the controls are collected: loaded commits
            // plus a last page that reported more.
            if (this.pageSizeOption.HasValue && this.pageSizeOption.Value != 0)
            {
                split.FirstPanel.AddButton("Show more", () => this.RetrieveCommitHistory(firstPage: false)).Width(100)
                    .Enabled(commits.Count > 0 && canShowMore);
            }

            var commitTabs = split.SecondPanel.AddTabControl();

            commitTabs.AddTabPage("Message", false)
                .AddMultilineTextBox("Message", 4).ShowLabel(false).Resizable()
                .Get(() => this.SelectedCommit.Commit.UserMessage);

            // The stories tab appears only for Sprintr projects whose market restrictions leave
            // the stories API enabled.
            if (this.isSprintrProject && !this.marketRestrictions.StoriesApiDisabled)
            {
                commitTabs.AddTabPage("Related stories", false)
                    .AddGrid("Related stories", () => this.SelectedCommit.Commit.Metadata.RelatedStories, InitStoriesGrid, 100)
                    .Resizable(true);
            }

            var modelChangesTabPage = commitTabs.AddTabPage(Resources.ChangesInModelName, false);
            // Decided once, from whatever commit is selected when this runs: a web modeler commit
            // without model changes gets a fixed message instead of the grid and version box.
            if (!this.SelectedCommit.Commit.Metadata.IsWebModelerCommit || this.SelectedCommit.Commit.Metadata.ModelChanges.Any())
            {
                modelChangesTabPage.AddGrid(Resources.ChangesInModelName,
                        () => this.SelectedCommit.Commit.Metadata.ModelChanges,
                        config => CommitForm.InitModelChangesGrid(this.project.ValueOrDefault(), config, true),
                        200)
                    .Resizable(true);

                modelChangesTabPage.AddTextBox("Zenranix version")
                    .Get(() => this.SelectedCommit.Commit.Metadata.ModelerVersion);
            }
            else
            {
                modelChangesTabPage.AddMultilineTextBox(Resources.ChangesInModelName, 1).ShowLabel(false)
                    .Get(() => Resources.WebModelerCommitMsg);
            }

            commitTabs.AddTabPage("Changes on disk", false)
                .AddGrid("Changes on disk",
                        () => this.SelectedCommit.Commit.ChangesOnDisk,
                        config => RevChangesOnDiskFormPart.InitDiskChangesGrid(this.fileCompareTool, this.processRunner, this.project.ValueOrDefault(), config, false),
                        200)
                .Resizable(true);
        }

        /// <summary>
        /// Shows a fixed-width ID column and a Title column for the selected commit's related
        /// stories.
        /// </summary>
        private static void InitStoriesGrid(Controls.Grids.IEtoGridConfig<RelatedStory> config)
        {
            config.ReadOnlyCellMarkMode = Controls.Grids.ReadOnlyCellMarkMode.Never;

            config.AddTextColumn("ID", 50, story => story.ID).FixedWidth();
            config.AddTextColumn("Title", 10, story => story.Title);
        }

        /// <summary>
        /// Adds columns for revision, change icons, author, date, time and message, each coloured
        /// per row through the colour methods. The Revision column sorts by SortIndex rather than
        /// by its displayed text. The message column replaces line breaks with spaces so each
        /// message fits one cell line. Activating rows calls the OnRevisionSelected hook.
        /// </summary>
        private void InitRevisionsGrid(Controls.Grids.IEtoGridConfig<VersionControl.View.CommitViewModel> config, IUIFrameworkForm uiForm)
        {
            config.AddTextColumn("Revision", 75, i => i.Commit.Revision.ToDisplayString())
                .BackColor(EtoBackColor)
                .ForeColor(this.EtoForeColor)
                .SortableBy(c => c.SortIndex)
                .FixedWidth();
            config.AddImageColumn("Changes", 56, c => GetChangesIcon(c).ToEtoImage())
                .BackColor(EtoBackColor)
                .ForeColor(this.EtoForeColor)
                .FixedWidth()
                .ToolTip(c => GetChangesText(c));
            config.AddTextColumn("Author", 100, GetAuthor)
                .BackColor(EtoBackColor)
                .ForeColor(this.EtoForeColor)
                .ToolTip(i => i.Commit.Author)
                .FixedWidth();
            config.AddTextColumn("Date", 75, i => ShowDate(i.Commit.Time.Date))
                .BackColor(EtoBackColor)
                .ForeColor(this.EtoForeColor)
                .FixedWidth();
            config.AddTextColumn("Time", 75, i => i.Commit.Time.ToShortTimeString())
                .BackColor(EtoBackColor)
                .ForeColor(this.EtoForeColor)
                .FixedWidth();
            config.AddTextColumn("Message", 30, i => i.Commit.UserMessage.Replace(Environment.NewLine, " "))
                .ForeColor(this.EtoForeColor)
                .BackColor(EtoBackColor);

            config.RowsActivated += (list =>
            {
                this.OnRevisionSelected(uiForm);
            });
        }

        // The Eto grid takes Eto colours; the rows' colours stay System.Drawing ones that subclasses override.
        private static Eto.Drawing.Color EtoBackColor(VersionControl.View.CommitViewModel commit) => Eto.Drawing.Color.FromArgb(GetBackColor(commit).ToArgb());

        /// <summary>
        /// An instance method because GetForeColor is virtual and subclasses may colour rows per
        /// commit.
        /// </summary>
        private Eto.Drawing.Color EtoForeColor(VersionControl.View.CommitViewModel commit) => Eto.Drawing.Color.FromArgb(GetForeColor(commit).ToArgb());

        /// <summary>
        /// Row activation hook; does nothing by default.
        /// </summary>
        protected virtual void OnRevisionSelected(IUIFrameworkForm uiForm)
        {
        }

        /// <summary>
        /// Web modeler commits show the product name instead of their author, while the column
        /// tooltip still shows Commit.Author.
        /// </summary>
        private static string GetAuthor(VersionControl.View.CommitViewModel commitInfo)
        {
            var commit = commitInfo.Commit;
            if (commit.Metadata.IsWebModelerCommit)
            {
                return Resources.WebModelerProductName;
            }
            else
            {
                return commit.Author;
            }
        }

        private static Color GetBackColor(VersionControl.View.CommitViewModel commitInfo)
        {
            if (IsBranchCreationRevision(commitInfo.Commit))
            {
                return Color.LightGreen;
            }

            return Color.White;
        }

        /// <summary>
        /// Recognises a branch creation commit only by the prefix of its message.
        /// </summary>
        protected static bool IsBranchCreationRevision(ICommitInfo commitInfo)
        {
            return commitInfo.UserMessage.StartsWith("Created branch line");
        }

        protected virtual System.Drawing.Color GetForeColor(VersionControl.View.CommitViewModel commit)
        {
            return Color.Black;
        }

        /// <summary>
        /// Draws up to two icons into one DPI-scaled 36x16 bitmap. The version icon appears if the
        /// modeler version changed; otherwise the model icon appears if there were model changes.
        /// The disk icon follows 20 scaled pixels to the right when there were disk changes.
        /// Example: model and disk changes put the model icon at x 0 and the disk icon at x 20;
        /// disk changes alone put the disk icon at x 0.
        /// </summary>
        private static Image GetChangesIcon(VersionControl.View.CommitViewModel commitInfo)
        {
            var bitmap = new Bitmap(DpiUtil.DpiAware(36), DpiUtil.DpiAware(16));
            int spacing = DpiUtil.DpiAware(20);
            // Matches the disk icon's resolution, since DrawImage at a point scales an image by
            // its resolution relative to the target's.
            bitmap.SetResolution(changesDiskIcon.HorizontalResolution, changesDiskIcon.VerticalResolution);
            int xStart = 0;
            using (var graphics = Graphics.FromImage(bitmap))
            {
                var commit = commitInfo.Commit;

                if (commit.VersionChanged)
                {
                    graphics.DrawImage(changesVersionIcon, xStart, 0);
                    xStart += spacing;
                }
                else if (commit.Metadata.ModelChanges.Any())
                {
                    graphics.DrawImage( changesModelIcon, xStart, 0);
                    xStart += spacing;
                }
                if (commit.ChangesOnDisk.Any())
                {
                    graphics.DrawImage( changesDiskIcon, xStart, 0);
                }
            }
            return bitmap;
        }

        /// <summary>
        /// Builds the tooltip with the same precedence as GetChangesIcon, where a version change
        /// hides plain model changes. Returns an empty string when nothing changed.
        /// </summary>
        private static string GetChangesText(VersionControl.View.CommitViewModel commitInfo)
        {
            var statusLines = new List<string>();
            var commit = commitInfo.Commit;
            if (commit.VersionChanged)
            {
                statusLines.Add("the model was converted to a new Zenranix Studio Pro-version");
            }
            else if (commit.Metadata.ModelChanges.Any())
            {
                statusLines.Add("there were changes in the model");
            }
            if (commit.ChangesOnDisk.Any())
            {
                statusLines.Add("there were changes on disk");
            }

            if (statusLines.Count == 0)
            {
                return "";
            }

            return statusLines.Separated(" and ").UpperCaseFirst() + ".";
        }

        /// <summary>
        /// Compares calendar days: callers pass a Date value, and today is cut to midnight, so the
        /// difference is a whole number of days. Example: a commit at 23:50 the previous day gives
        /// 1 and shows "Yesterday". Commits two or more days back, or dated after today, show the
        /// short date.
        /// </summary>
        private static string ShowDate(DateTime dateTime)
        {
            var today = DateTime.Now;
            today = today.Date;

            var timeSpan = today.Subtract(dateTime);

            if ((int)timeSpan.TotalDays == 1)
            {
                return "Yesterday";
            }
            else if ((int)timeSpan.TotalDays == 0)
            {
                return "Today";
            }

            return dateTime.ToShortDateString();
        }

        protected virtual string RetrieveItemsMessage {
            get { return "Retrieving history..."; }
        }

        /// <summary>
        /// Returns false without opening the dialog when Sprintr sign-in fails or the first page
        /// can't be loaded. Otherwise it selects the first loaded commit, or the empty sentinel if
        /// none passed the filter, and returns the dialog's result.
        /// </summary>
        public virtual bool Show()
        {
            if (this.isSprintrProject)
            {
                if (!this.signInManager.SignIn())
                {
                    return false;
                }
            }

            if (!this.RetrieveCommitHistory())
            {
                return false;
            }

            this.SelectedCommit = this.commits.FirstOrDefault() ?? VersionControl.View.CommitViewModel.EMPTY_COMMIT;
            return DialogUtils.ShowDialog(this);
        }
    }
}
