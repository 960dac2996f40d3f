/*
 * Shows project-level version-control status items in a grid and offers actions on the selected
 * items. InitGrid must be called to set up the grid. Its row source asks a resolved
 * IProjectStatusRetriever for items and filters them by the checked entries of the shared
 * RevStatusControl filter menu. Selection changes refresh the shared Go To button and task menu.
 * GetTasks offers revert and conflict-resolution entries only when every selected item allows
 * them. HandleSomethingChanged rebuilds the grid and, when this level is not active, passes the
 * refresh on to the document status control or switches back to this level.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Status;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.VersionControl;
using DIContainer = Zenranix.Modeler.Utility.DIContainer; // DIContainer.ServiceLocator

namespace Zenranix.Modeler.VersionControl.Status
{
	public class ProjectStatusControl : UserControl
	{
		private readonly IRevUtil revUtil;
		private readonly IRevConflictResolver revConflictResolver;
		private IContainer components;
		private Grid grid;

		public ProjectStatusControl()
		{
			// Both services are resolved once, when the control is constructed.
			this.revUtil = DIContainer.ServiceLocator.Resolve<IRevUtil>();
			this.revConflictResolver = DIContainer.ServiceLocator.Resolve<IRevConflictResolver>();
			this.InitializeComponent();
		}

		/// <summary>
		/// True only while the shared RevStatusControl shows the status-item level; several methods
		/// below skip their UI updates when this is false.
		/// </summary>
		public bool IsActive => RevStatusControl.ActiveLevel == StatusLevel.StatusItem;

	    public void InitGrid()
		{
			// The row source is passed as a delegate (GetStatusItems) rather than as a fixed list.
			this.grid.Init<ProjectStatusItem>(GetStatusItems, delegate(IGridConfig<ProjectStatusItem> config)
			{
				config.ShowToolbar = false;
				config.AddToolEditButton(delegate(ProjectStatusItem r)
				{
					r.GoTo();
				}, "Edit", null);
				config.MultiSelect = true;
				config.ContextMenuShowing += OnContextMenuShowing;
				config.AddImageColumn("", 20, (ProjectStatusItem psi) => psi.StatusIcon).FixedWidth(true);
				config.AddTextColumn("Status", 80, (ProjectStatusItem psi) => EnumUtil.GetCaption<ProjectStatusKind>(psi.Status)).FixedWidth(true);
				config.AddImageColumn("", 20, (ProjectStatusItem psi) => psi.UnitIcon).FixedWidth(true);
				config.AddTextColumn("Item", 30, (ProjectStatusItem psi) => psi.ItemText);
				config.AddTextColumn("Module", 30, (ProjectStatusItem psi) => psi.ModuleName).Sort(true);
				config.AddTextColumn("Details", 70, (ProjectStatusItem psi) => psi.Details).WrapContents(true);
			});
		}

		private static IEnumerable<ProjectStatusItem> GetStatusItems()
		{
		    IProjectStatusRetriever retriever = DIContainer.ServiceLocator.Resolve<IProjectStatusRetriever>();
		    return FilterItems(retriever.GetStatusItems());
		}

		private static IEnumerable<ProjectStatusItem> FilterItems(IEnumerable<ProjectStatusItem> items)
		{
			// Each checked menu entry carries an IList<ProjectStatusKind> in its Tag. An item is
			// kept if any checked entry's list contains its status. For example, with checked tags
			// [Modified] and [Conflict, Added], items in any of those three statuses pass. With
			// nothing checked, every item passes.
			List<ToolStripMenuItem> checks = RevStatusControl.filterMenu.CheckedButtons.ToList();
			if (!checks.Any())
			{
				return items;
			}
			return items.Where(psi => checks.Any(tmi => ((IList<ProjectStatusKind>)tmi.Tag).Contains(psi.Status)));
		}

		private static RevStatusControl RevStatusControl => VersionControl.Status.RevStatusControl.Instance;

		private IEnumerable<ProjectStatusItem> Selection => grid.GetSelectedObjects().OfType<ProjectStatusItem>();

		private void OnContextMenuShowing(ProjectStatusItem row, List<ToolStripItem> items)
		{
			List<ProjectStatusItem> i = this.Selection.ToList();
			List<ToolStripItem> o = this.GetTasks().ToList();
			// This entry navigates to the right-clicked row, not to the selection. It is enabled
			// only if that row can go to its target and exactly one row is selected.
			items.Add(new ToolStripMenuItem("Go to", null, delegate(object s, EventArgs e)
			{
				row.GoTo();
			})
			{
				Enabled = (row.CanGoto() && i.Count == 1)
			});
			// The separator is added only when there is at least one task after it.
			if (o.Any())
			{
				items.Add(new ToolStripSeparator());
			}
			items.AddRange(o);
		}

		public void Rebuild()
		{
			this.grid.Rebuild();
		}

		private ProjectStatusItem GetSelectedRow()
		{
			return (ProjectStatusItem)this.grid.GetSelectedObjects().FirstOrDefault();
		}

		private void OnSelectionChanged()
		{
			this.DisenableGoToButton();
			RevStatusControl.DisenableTaskMenu();
		}

		internal void HandleSomethingChanged()
		{
			this.Rebuild();
			if (this.IsActive)
			{
				return;
			}
			// Looks in the project's status cache for the item that the document status control is
			// showing.
			ProjectStatusItem projectStatusItem = ((ModelerCore)ModelerGui.Instance).Project.RevStatusCache.Items.FirstOrDefault(
			    (ProjectStatusItem i) => i.Equals(RevStatusControl.DocumentStatusControl.Item));
			// If that item is no longer in the cache, the view falls back to the status-item
			// level.
			if (projectStatusItem == null)
			{
				RevStatusControl.Activate(StatusLevel.StatusItem);
				return;
			}
			RevStatusControl.DocumentStatusControl.HandleSomethingChanged((UnitStatusItem)projectStatusItem);
		}

		public void GoTo()
		{
			ProjectStatusItem selectedRow = this.GetSelectedRow();
			selectedRow?.GoTo();
		}

		public void DisenableGoToButton()
		{
			// Exactly one selected row enables the button if that row can go to its target. Zero
			// or several selected rows disable it. While inactive, the button is left as it is.
			if (this.IsActive && this.Selection.Count() == 1)
			{
				ProjectStatusItem selectedRow = this.GetSelectedRow();
				RevStatusControl.BtnGoTo.Enabled = (selectedRow != null && selectedRow.CanGoto());
				return;
			}
			if (this.IsActive)
			{
				RevStatusControl.BtnGoTo.Enabled = false;
			}
		}

		public IEnumerable<ToolStripItem> GetTasks()
		{
			// The selection is read once, when enumeration starts, to decide which entries to
			// offer. The click handlers read Selection again at click time.
			List<ProjectStatusItem> selectionList = Selection.ToList();
			if (selectionList.Count > 0)
			{
				if (selectionList.All(s => s.CanRevertDocument))
				{
					yield return new ToolStripMenuItem(Resources.RevertChangeButtonText, null, delegate
					{
						revUtil.RevertDocuments(Selection, RevOperationSource.StatusWindow);
					});
				}
				if (selectionList.All(s => s.CanResolveWithMine))
				{
					yield return new ToolStripMenuItem("Resolve conflict using mine", null, delegate
					{
                        // Only the selected items that are UnitStatusItem are passed to the
                        // resolver.
                        revConflictResolver.ResolveUsingMine(Selection.OfType<UnitStatusItem>().ToList(),
							RevOperationSource.StatusWindow);
					});
				}
				if (selectionList.All(s => s.CanResolveWithTheirs))
				{
					yield return new ToolStripMenuItem("Resolve conflict using theirs", null, delegate
					{
                        revConflictResolver.ResolveUsingHead(Selection.OfType<UnitStatusItem>().ToList(),
							RevOperationSource.StatusWindow);
					});
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer-style layout. The grid fills the control and is wired to OnSelectionChanged.
		/// </summary>
		private void InitializeComponent()
		{
			this.grid = new Grid();
			base.SuspendLayout();
			this.grid.Dock = DockStyle.Fill;
			this.grid.Location = new Point(0, 0);
			this.grid.Name = "grid";
			this.grid.Size = new Size(480, 245);
			this.grid.TabIndex = 0;
			this.grid.SelectionChanged += this.OnSelectionChanged;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.grid);
			base.Name = "ProjectStatusControl";
			base.Size = new Size(480, 245);
			base.ResumeLayout(false);
		}
	}
}
