/*
 * Shows the version-control status of one stored document (unit) and lets the user drill down to
 * the property differences of a single element. DocumentStatusControl loads the unit from the
 * project file and from a base file, and for contents conflicts from a head file too. It compares
 * them with StatusDiffer and StatusConflicter into three lists and binds a grid to whichever list
 * the current display mode selects. That mode comes from the status item type and from the toggle
 * buttons on the shared RevStatusControl singleton, which also owns breadcrumbs and level
 * switching. Going to a row opens the element in its editor and, when the row has property
 * changes, passes it with the mode to ObjectStatusControl, whose grid lists base, head and mine
 * values. Each control expects InitData before InitGrid, because the grid's columns read the
 * captions and mode that InitData sets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Status;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.VersionControl.Status
{
    public class DocumentStatusControl : UserControl
    {
        /// <summary>
        /// Services are resolved in the constructor and stay null when the core is not initialized.
        /// </summary>
        private readonly IRevConverter converter;
        private readonly IBaseFileCacheManager baseFileCacheManager;
        private readonly IDialogs dialogs;
        private readonly IVersionControlManager versionControlManager;

        private IStorageUnit unit;
        /// <summary>
        /// Three-way result of base, head and mine; filled only for contents conflicts.
        /// </summary>
        private List<LegacyDocumentStatusItem> conflicts;
        /// <summary>
        /// Differences from base to the local project unit.
        /// </summary>
        private List<LegacyDocumentStatusItem> mineDiffs;
        /// <summary>
        /// Differences from base to the head unit.
        /// </summary>
        private List<LegacyDocumentStatusItem> headDiffs;
        /// <summary>
        /// "Merge end" for a simple merge, otherwise "Theirs"; used as a column header and,
        /// lowercased, in the their-changes button text.
        /// </summary>
        private string headCaption;

        private System.ComponentModel.IContainer components;
        private Grid grid;

        /// <summary>
        /// When the core is not initialized, only the grid is built, and services and lists stay
        /// null until InitData runs.
        /// </summary>
        public DocumentStatusControl()
        {
            InitializeComponent();
            if (!ModelerCore.IsInitialized)
                return;
            converter = ServiceLocator.Resolve<IRevConverter>();
            baseFileCacheManager = ServiceLocator.Resolve<IBaseFileCacheManager>();
            dialogs = ServiceLocator.Resolve<IDialogs>();
            versionControlManager = ServiceLocator.Resolve<IVersionControlManager>();
            this.conflicts = new List<LegacyDocumentStatusItem>();
            this.mineDiffs = new List<LegacyDocumentStatusItem>();
            this.headDiffs = new List<LegacyDocumentStatusItem>();
        }

        /// <summary>
        /// True while the shared status control shows the document level rather than the object
        /// level.
        /// </summary>
        public bool IsActive
        {
            get { return ModelerGui.Instance.MainForm.RevStatusControl.ActiveLevel == StatusLevel.Documents; }
        }

        internal UnitStatusItem Item { get; private set; }

        /// <summary>
        /// Shorthand for the shared status control whose buttons, breadcrumbs and level this
        /// control reads and sets.
        /// </summary>
        private static RevStatusControl RevStatusControl
        {
            get { return RevStatusControl.Instance; }
        }

        /// <summary>
        /// Set only for a ContentsConflictStatusItem; tree conflicts leave it false and get their
        /// mode from the conflict type instead.
        /// </summary>
        internal bool IsConflict {
            get;
            private set;
        }
       
        /// <summary>
        /// When InitData fails, the grid is not rebuilt and the document level is not activated.
        /// </summary>
        internal void Init(UnitStatusItem _item)
        {
            if (!InitData(_item))
                return;

            InitGrid();
            RevStatusControl.Activate(StatusLevel.Documents); 
        }

        /// <summary>
        /// The three lists are replaced before either branch runs, so any failure below leaves them
        /// empty rather than holding the previous unit's rows.
        /// </summary>
        private bool InitData(UnitStatusItem _item)
        {
            Item = _item;
            unit = _item.Unit;

            this.IsConflict = _item is ContentsConflictStatusItem;

            var project = ModelerGui.Instance.Project;

            headCaption = (project.RevStatusCache.ConflictType == ConflictType.SimpleMerge ? "Merge end" : "Theirs");

            var mineFilePath = project.FilePath;
            // The local version of the unit, looked up by the same ID that is used in the base and
            // head files.
            var mineUnit = MprLoader.LoadUnit(mineFilePath, unit.ID); 

            this.conflicts = new List<LegacyDocumentStatusItem>();
            this.mineDiffs = new List<LegacyDocumentStatusItem>();
            this.headDiffs = new List<LegacyDocumentStatusItem>();

            if (this.IsConflict)
            {
                if (!InitConflictData(mineFilePath, mineUnit))
                    return false;
            }
            else
            {
                if (!InitChangesData(project, mineUnit))
                    return false; 
            }
            RevStatusControl.UpdateTaskBar();
            return true;
        }

        /// <summary>
        /// The diff runs inside a progress operation, and the breadcrumb is set only if that
        /// operation reports success.
        /// </summary>
        private bool InitChangesData(IProject project, MprUnit mineUnit)
        {
            bool ok = ProgressUtil.Do(true, false, delegate(IProgressInfo info)
            {
                DoInitChangesData(project, mineUnit, info);
            });
            if (ok)
                RevStatusControl.SetDocumentBreadCrumb(Description.TypeAndName(unit, false, true), false);
            return ok;
        }

        private void DoInitChangesData(IProject project, MprUnit mineUnit, IProgressInfo info)
        {
            info.ReportMessage("Retrieving changes...");
            var mineFilePath = project.FilePath;

            string baseFilePath;

            // A tree conflict takes its base file from the conflict info; all other changes use
            // the cached base file, refreshed first.
            if (Item is TreeConflictStatusItem)
            {
                string headFilePath;
                var projPaths = GetConflictFilePaths(mineFilePath, out headFilePath, out baseFilePath);
                // On failure the lists stay empty, because InitData already reset them.
                if (!projPaths)
                    return;
            }
            else
            {
                try
                {
                    baseFileCacheManager.EnsureUpToDate(mineFilePath, info);
                    baseFilePath = baseFileCacheManager.GetBaseFilePath(mineFilePath);
                }
                catch (BaseFileConversionException ex)
                {
                    dialogs.Error(ex.Message, ex.Details);
                    return;
                }
            }

            var baseFile = baseFilePath;
            var baseUnit = MprLoader.LoadUnit(baseFile, unit.ID);
            // The setter routes by Mode: plain changes and ModifyDelete land in mineDiffs, while
            // DeleteModify gives OnlyHeadChanges and lands in headDiffs.
            this.DocumentStatusItems = new StatusDiffer(baseUnit, mineUnit).Run();
        }

        private bool InitConflictData(string projectFilePath, MprUnit mineUnit)
        {
            string headFilePath;
            string baseFilePath;
            if (!GetConflictFilePaths(projectFilePath, out headFilePath, out baseFilePath))
                return false;
            var baseUnit = MprLoader.LoadUnit(baseFilePath, unit.ID);
            // A null base unit means the document did not exist in the base, so nothing can be
            // compared.
            if (baseUnit == null)
            {
                dialogs.Error("Cannot show details because the document was added.");
                return false;
            }
            var headUnit = MprLoader.LoadUnit(headFilePath, unit.ID);

            // Two-way diffs for each side, then a three-way comparison for the conflicts view.
            headDiffs = new StatusDiffer(baseUnit, headUnit).Run();
            mineDiffs = new StatusDiffer(baseUnit, mineUnit).Run();
            conflicts = new StatusConflicter(baseUnit, headUnit, mineUnit).Run();

            // Checking only the conflicts button makes Mode resolve to ConflictsAndHeadChanges for
            // the first grid build.
            RevStatusControl.BtnConflicts.Checked = true;
            RevStatusControl.BtnMyChanges.Checked = RevStatusControl.BtnTheirChanges.Checked = false;
            // Counts go into the button captions, e.g. 3 mine and 5 head diffs in a simple merge
            // give "Changes in mine (3)" and "Changes in merge end (5)".
            RevStatusControl.BtnMyChanges.Text = "Changes in mine (" + mineDiffs.Count + ")";
            RevStatusControl.BtnTheirChanges.Text = "Changes in " + headCaption.ToLower() + " (" + headDiffs.Count + ")";
            RevStatusControl.SetDocumentBreadCrumb(Description.TypeAndName(unit, false, true), true);
            return true;
        }

        /// <summary>
        /// Asks the project's version control system for the conflict's base and head file paths
        /// and shows an error when they cannot be used.
        /// </summary>
        private bool GetConflictFilePaths(string projectFilePath, out string headFilePath, out string baseFilePath)
        {
            var versioningInfo = versionControlManager.GetProjectVersioningInfo(projectFilePath);
            var op = versionControlManager.GetOperation<IGetMprConflictInfoOperation>(
                versioningInfo.VersionControlSystem);
            var mprConflictInfoResult = op.Execute(projectFilePath);
            if (mprConflictInfoResult.Failed)
            {
                dialogs.Error(mprConflictInfoResult.ErrorMessage);
                baseFilePath = String.Empty;
                headFilePath = String.Empty;
                return false;
            }

            baseFilePath = mprConflictInfoResult.Value.BaseFilePath;
            headFilePath = mprConflictInfoResult.Value.HeadFilePath;
            // If either file still needs conversion, the out paths are already set but false is
            // returned, so callers compare nothing.
            if (converter.IsConversionNeeded(baseFilePath) || converter.IsConversionNeeded(headFilePath))
            {
                dialogs.Error("Cannot show details because the project was converted to a newer version.");
                return false;
            }
            return true; 
        }

        internal void InitGrid()
        {
            // A delegate is passed instead of the list, so the rows are looked up through
            // DocumentStatusItems, and so by Mode, whenever it is invoked.
            grid.Init(() => DocumentStatusItems, config =>
            {
                config.ShowToolbar = false;
                config.AddToolEditButton(GoTo, "Edit", null);

                config.AddImageColumn("", 20, row => row.ElementIcon).FixedWidth(true);
                config.AddTextColumn("Element", 30, r => r.ElementText); 

                // The conflicts view shows head and mine status side by side; the single-side
                // modes show one NewStatus column captioned for their side.
                if (Mode == ConflictsDisplayMode.ConflictsAndHeadChanges)
                {
                    config.AddImageColumn("", 20, r => r.HeadStatusIcon).FixedWidth(true);
                    config.AddTextColumn(headCaption, 100, r => EnumUtil.GetCaption(r.HeadStatus)).FixedWidth(true);
                    config.AddImageColumn("", 20, r => r.MineStatusIcon).FixedWidth(true);
                    config.AddTextColumn("Mine", 100, r => EnumUtil.GetCaption(r.MineStatus)).FixedWidth(true);
                }
                if (Mode == ConflictsDisplayMode.OnlyHeadChanges)
                {
                    config.AddImageColumn("", 20, r => r.NewStatusIcon).FixedWidth(true);
                    config.AddTextColumn(headCaption, 100, r => EnumUtil.GetCaption(r.NewStatus)).FixedWidth(true);
                }
                if (Mode == ConflictsDisplayMode.OnlyMyChanges)
                {
                    config.AddImageColumn("", 20, r => r.NewStatusIcon).FixedWidth(true);
                    config.AddTextColumn("Mine", 100, r => EnumUtil.GetCaption(r.NewStatus)).FixedWidth(true);
                }
            });
        }

        /// <summary>
        /// Both getter and setter pick the list by Mode, so a mode change switches the grid's
        /// source without copying data.
        /// </summary>
        private List<LegacyDocumentStatusItem> DocumentStatusItems
        {
            get
            { 
                if (this.Mode == ConflictsDisplayMode.ConflictsAndHeadChanges)
                    return conflicts;
                if (this.Mode == ConflictsDisplayMode.OnlyHeadChanges)
                    return headDiffs;
                return mineDiffs;
            }
            set
            {
                if (this.Mode == ConflictsDisplayMode.ConflictsAndHeadChanges)
                {
                    conflicts = value;
                    return;
                }
                if (this.Mode == ConflictsDisplayMode.OnlyHeadChanges)
                {
                    headDiffs = value;
                    return;
                }
                mineDiffs = value;
            }
        }

        /// <summary>
        /// Opens the element first; only rows with property changes go on to the object level,
        /// which gets the current mode.
        /// </summary>
        private void GoTo(LegacyDocumentStatusItem row)
        {
            NavigateToUnit(row.Object.ID);
            if (row.ObjectStatusItems.Count == 0)
                return;
            RevStatusControl.ObjectStatusControl.Init(row, this.Mode);
        }

        private void NavigateToUnit(Guid elementID)
        {
            // A document without a modal editor opens with focus on the element; any other unit is
            // revealed in the project instead.
            if (unit is IDocument document && !DocumentUtil.HasModalEditor(document))
            {
                var element = unit.Find<IStorageObject>(o => o.ID == elementID) as IDocumentObject;
                // When no matching IDocumentObject is found, the editor opens with a null focus
                // target.
                DocumentUtil.Edit(document, new FocusInfo(element != null ? element.GetSelectableElement() : null));
            }
            else // GoTo document
                new ProjectLocation(unit).GoTo();
        }

        private LegacyDocumentStatusItem GetSelectedStatusRow()
        {
            return (LegacyDocumentStatusItem)grid.GetSelectedObjects().FirstOrDefault();
        }

        /// <summary>
        /// Priority: a ModifyDelete or DeleteModify tree conflict fixes the mode; otherwise
        /// non-conflicts show mine. For contents conflicts, the mine button wins, then the
        /// conflicts button, and with neither checked the their-changes view is shown.
        /// </summary>
        private ConflictsDisplayMode Mode
        {
            get
            {
                if (Item is TreeConflictStatusItem)
                {
                    var unitStatusItem = (UnitStatusItem)Item;
                    if (unitStatusItem.Unit.TreeConflict == TreeConflictType.ModifyDelete)
                        return ConflictsDisplayMode.OnlyMyChanges;

                    if (unitStatusItem.Unit.TreeConflict == TreeConflictType.DeleteModify)
                        return ConflictsDisplayMode.OnlyHeadChanges;
                }
                if (!this.IsConflict)
                    return ConflictsDisplayMode.OnlyMyChanges;

                if (RevStatusControl.BtnMyChanges.Checked)
                    return ConflictsDisplayMode.OnlyMyChanges;

                return RevStatusControl.BtnConflicts.Checked ?
                    ConflictsDisplayMode.ConflictsAndHeadChanges :
                    ConflictsDisplayMode.OnlyHeadChanges;
            }
        }

        /// <summary>
        /// Only the conflicts list is replaced here; the rebuild reads whichever list Mode selects.
        /// </summary>
        public void ProjectClosed()
        {
            conflicts = new List<LegacyDocumentStatusItem>();
            grid.Rebuild();
        }

        /// <summary>
        /// Reloads the data and grid for the changed item. If the object level is showing, the same
        /// element is looked up in the new list by Equals, and the view returns to the document
        /// level when it is no longer there.
        /// </summary>
        public void HandleSomethingChanged(UnitStatusItem projectItem)
        {
            InitData(projectItem);
            InitGrid();
            if (IsActive)
                return;
            var selectedItem = this.DocumentStatusItems.Find(
                i => i.Equals(RevStatusControl.ObjectStatusControl.Item));
            if (selectedItem == null)
                RevStatusControl.Activate(StatusLevel.Documents);
            else
                RevStatusControl.ObjectStatusControl.HandleSomethingChanged(selectedItem, this.Mode);
        }

        /// <summary>
        /// Does nothing when no row is selected.
        /// </summary>
        public void GoTo() 
        {
            var item = GetSelectedStatusRow();
            if (item != null)
            {
                GoTo(item);
            }
        }

        /// <summary>
        /// Selection changes update the Go To button only while the document level is active.
        /// </summary>
        private void grid_SelectionChanged()
        {
            if (IsActive)
                DisenableGoToButton();
        }

        /// <summary>
        /// The button is enabled exactly when a row is selected.
        /// </summary>
        public void DisenableGoToButton()
        {
            RevStatusControl.BtnGoTo.Enabled = GetSelectedStatusRow() != null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grid and hooks its SelectionChanged to the Go To button logic.
        /// </summary>
        private void InitializeComponent()
        {
            this.grid = new Grid();
            this.SuspendLayout();
            this.grid.Dock = DockStyle.Fill;
            this.grid.Location = new Point(0, 0);
            this.grid.Name = "grid";
            this.grid.Size = new Size(886, 277);
            this.grid.TabIndex = 2;
            this.grid.SelectionChanged += grid_SelectionChanged;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.grid);
            this.Name = "DocumentStatusControl";
            this.Size = new Size(886, 277);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Property-level grid for one element's status row, driven by the mode chosen in
    /// DocumentStatusControl.
    /// </summary>
    public class ObjectStatusControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Mode handed over by DocumentStatusControl, which picks the value columns.
        /// </summary>
        private ConflictsDisplayMode mode;
        /// <summary>
        /// Header of the always-shown base column: "Merge start" in a simple merge, otherwise
        /// "Original".
        /// </summary>
        private string baseCaption;
        private string headCaption;

        private System.ComponentModel.IContainer components;
        private Grid grid;

        public ObjectStatusControl()
        {
            InitializeComponent();
        }

        internal LegacyDocumentStatusItem Item { get; private set; }

        private static RevStatusControl RevStatusControl
        {
            get { return RevStatusControl.Instance;  }
        }
       
        /// <summary>
        /// Switches the shared control to the object level before loading the item and building its
        /// columns.
        /// </summary>
        internal void Init(LegacyDocumentStatusItem _item, ConflictsDisplayMode _mode)
        {
            RevStatusControl.Activate(StatusLevel.Objects); 
            this.InitData(_item, _mode);
            this.InitGrid();
        }

        private void InitData(LegacyDocumentStatusItem _item, ConflictsDisplayMode _mode)
        {
            Item = _item;
            this.mode = _mode;

            if (ModelerGui.Instance.Project.RevStatusCache.ConflictType == ConflictType.SimpleMerge)
            {
                baseCaption = "Merge start";
                headCaption = "Merge end";
            }
            else 
            {
                baseCaption = "Original";
                headCaption = "Theirs";
            }
            // The breadcrumb's flag is true only in the conflicts view.
            if (this.mode == ConflictsDisplayMode.ConflictsAndHeadChanges)
                RevStatusControl.SetObjectBreadCrumb(Item.Object.GetSummary(false), true);
            else
                RevStatusControl.SetObjectBreadCrumb(Item.Object.GetSummary(false), false);
        }

        private void InitGrid()
        {
            // Returns an empty list while Item is null, e.g. after ProjectClosed, so the grid can
            // rebuild without an item.
            grid.Init(delegate { return (Item == null) ? new List<ObjectStatusItem>() : Item.ObjectStatusItems; }, config =>
                                                                                                                      {
                                                                                                                          config.FullRowSelect = false;
                                                                                                                          config.ShowToolbar = false;
                                                                                                                          config.AddTextColumn("Property", 10, r => r.PropertyName).WrapContents(true);
                                                                                                                          // The base value is always shown, in gray.
                                                                                                                          config.AddTextColumn(baseCaption, 10, r => r.BaseValue).WrapContents(true).ForeColor(r => Color.Gray);
                                                                                                                          if (mode == ConflictsDisplayMode.ConflictsAndHeadChanges)
                                                                                                                          {
                                                                                                                              // In the conflicts view a side's column appears only
                                                                                                                              // when that side changed the element. Values equal
                                                                                                                              // to base are gray and others black, e.g. base 10,
                                                                                                                              // head 10, mine 12 shows head gray and mine black.
                                                                                                                              if (Item.HeadStatus == DocumentStatusKind.Changed)
                                                                                                                              {
                                                                                                                                  config.AddTextColumn(headCaption, 10, r => r.HeadValue).WrapContents(true).ForeColor(r => r.BaseValue == r.HeadValue ? Color.Gray : Color.Black);
                                                                                                                              }
                                                                                                                              if (Item.MineStatus == DocumentStatusKind.Changed)
                                                                                                                              {
                                                                                                                                  config.AddTextColumn("Mine", 10, r => r.MineValue).WrapContents(true).ForeColor(r => r.BaseValue == r.MineValue ? Color.Gray : Color.Black);
                                                                                                                              }
                                                                                                                          }
                                                                                                                          // The single-side modes show NewValue under the
                                                                                                                          // caption of the side that was diffed.
                                                                                                                          if (mode == ConflictsDisplayMode.OnlyHeadChanges)
                                                                                                                              config.AddTextColumn(headCaption, 10, r => r.NewValue).WrapContents(true).ForeColor(r => r.BaseValue == r.NewValue ? Color.Gray : Color.Black);
                                                                                                                          if (mode == ConflictsDisplayMode.OnlyMyChanges)
                                                                                                                              config.AddTextColumn("Mine", 10, r => r.NewValue).WrapContents(true).ForeColor(r => r.BaseValue == r.NewValue ? Color.Gray : Color.Black);
                                                                                                                      });
        }

        /// <summary>
        /// Clearing Item makes the grid's delegate yield an empty list on rebuild.
        /// </summary>
        public void ProjectClosed()
        {
            Item = null;
            grid.Rebuild();
        }

        /// <summary>
        /// Unlike Init, this leaves the active level as it is.
        /// </summary>
        internal void HandleSomethingChanged(LegacyDocumentStatusItem _item, ConflictsDisplayMode _mode)
        {
            // Captions, mode and the columns that follow them are rebuilt for the reloaded item.
            this.InitData(_item, _mode);
            this.InitGrid();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Same layout as the document grid, but no selection handler is attached.
        /// </summary>
        private void InitializeComponent()
        {
            this.grid = new Grid();
            this.SuspendLayout();
            this.grid.Dock = DockStyle.Fill;
            this.grid.Location = new Point(0, 0);
            this.grid.Name = "grid";
            this.grid.Size = new Size(886, 277);
            this.grid.TabIndex = 2;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.grid);
            this.Name = "ObjectStatusControl";
            this.Size = new Size(886, 277);
            this.ResumeLayout(false);
        }
    }
}
