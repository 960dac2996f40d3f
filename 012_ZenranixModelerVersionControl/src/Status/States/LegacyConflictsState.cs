/*
 * Holds the document-level and object-level view states for the version-control status panel. Each
 * document-level state (legacy conflicts, plain modifications, tree conflict) builds the grid of
 * changed elements for one storage unit. For a selected row, it picks an ObjectLevelState whose
 * grid lists that element's properties. ObjectLevelState supplies the Property and Base columns,
 * and the subclasses shown here call the base first, so their side column follows Base. The legacy
 * conflict state is immutable, and its mode chooses both which rows are shown and how a selected
 * row is interpreted.
 */
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.MergeLib;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.View.Properties;
using Zenranix.Modeler.VersionControl.View.Status.Grid;
using Option = Zenranix.Modeler.Utility.Option;

namespace Zenranix.Modeler.VersionControl.Status.States
{
	/// <summary>
	/// Shows a legacy conflicts summary in one display mode, which is fixed for the lifetime of the
	/// instance.
	/// </summary>
	internal class LegacyContentsConflictState : IDocumentLevelState
	{
	    private readonly ConflictsDisplayMode mode;

		public LegacyContentsConflictState(LegacyConflictsSummary conflictsSummary, ConflictsDisplayMode mode, IStorageUnit storageUnit)
		{
			ConflictsSummary = conflictsSummary;
			Unit = storageUnit;
		    this.mode = mode;
		}
		
        public IStorageUnit Unit { get; }
		public LegacyConflictsSummary ConflictsSummary { get; }
		/// <summary>
		/// Builds a new instance instead of changing mode, so existing references to this state
		/// keep describing the previous mode.
		/// </summary>
		public LegacyContentsConflictState SwitchMode(ConflictsDisplayMode newMode)
		{
			return new LegacyContentsConflictState(ConflictsSummary, newMode, Unit);
		}
        /// <summary>
        /// Conflict rows carry both sides, so this grid shows the element followed by a status icon
        /// and fixed-width caption for mine and then for head.
        /// </summary>
        private static void InitConflictsGrid(IEtoGridConfig<LegacyConflictRow> config)
        {
            config.AddIconColumn(r => r.Icon);
            config.AddTextColumn("Element", 30, r => DocumentObjectUtil.GetDescription(r.Object, DescriptionType.Detailed, false));

            // Mine
            config.AddIconColumn(r => RevUtil.GetEtoIcon(r.MineStatus));
            config.AddTextColumn(Resources.DiffSource_Mine, 100, r => r.MineStatus.GetCaption()).FixedWidth();

            // Head
            config.AddIconColumn(r => RevUtil.GetEtoIcon(r.HeadStatus));
            config.AddTextColumn(Resources.DiffSource_Head, 100, r => r.HeadStatus.GetCaption()).FixedWidth();
        }

        /// <summary>
        /// The head and mine grids share one layout and differ only in the status column header;
        /// both read the row's NewStatus.
        /// </summary>
        private static void InitHeadGrid(IEtoGridConfig<ModificationRow> config)
        {
            config.AddIconColumn(r => r.Icon);

            config.AddTextColumn("Element", 30, r => r.ElementText);
            config.AddIconColumn(r => RevUtil.GetEtoIcon(r.NewStatus));
            config.AddTextColumn(Resources.DiffSource_Head, 100, r => r.NewStatus.GetCaption()).FixedWidth();
        }

        private static void InitMineGrid(IEtoGridConfig<ModificationRow> config)
        {
            config.AddIconColumn(r => r.Icon);

            config.AddTextColumn("Element", 30, r => r.ElementText);
            config.AddIconColumn(r => RevUtil.GetEtoIcon(r.NewStatus));
            config.AddTextColumn(Resources.DiffSource_Mine, 100, r => r.NewStatus.GetCaption()).FixedWidth();
        }

        public Option<ObjectLevelState> GetObjectLevelState(DocumentStatusItem item)
        {
            // Rows without property-level changes have nothing to drill into, so they yield None
            // whatever their type or status.
            if (!item.ObjectStatusItems.Any())
                return Option.None;
            
			if (item is LegacyConflictRow legacyConflictRow)
			{
                // For example, mine Changed and head Changed gives the both-modified view, mine
                // Changed with any other head status gives the mine-only conflict view, and
                // neither side Changed gives None even though the row has property items.
                if (legacyConflictRow.MineStatus == DocumentStatusKind.Changed && legacyConflictRow.HeadStatus == DocumentStatusKind.Changed)
					return new BothModifiedObjectLevelState(item);

                if (legacyConflictRow.MineStatus == DocumentStatusKind.Changed)
					return new MineModifiedConflictObjectLevelState(item);

                if (legacyConflictRow.HeadStatus == DocumentStatusKind.Changed)
					return new HeadModifiedConflictObjectLevelState(item);

			    return Option.None;
			}
            // A modification row counts only when its status is Changed; rows with other statuses,
            // and rows of any other type, reach the final None.
            if (item is ModificationRow modificationRow && modificationRow.NewStatus == DocumentStatusKind.Changed)
            {
                // In Head mode the row is shown as a Head change; in Mine mode it is shown as a
                // Mine change. Any other mode falls through to None.
                if (mode == ConflictsDisplayMode.Head) 
			    {
				    return new HeadModifiedObjectLevelState(modificationRow);
			    }
			    if (mode == ConflictsDisplayMode.Mine) 
			    {
				    return new MineModifiedObjectLevelState(modificationRow);
			    }
            }
			return Option.None;
        }

        /// <summary>
        /// The grid of the current mode: the conflicts (both sides next to each other), or the
        /// changes accepted from head or from mine; None in any other mode.
        /// </summary>
        public Option<IDocumentStatusGrid> CreateGrid(System.Func<DocumentStatusItem, bool> filter = null)
        {
            switch (mode)
            {
                case ConflictsDisplayMode.Conflicts:
                    return CreateGrid(ConflictsSummary.Conflicts, InitConflictsGrid, filter);
                case ConflictsDisplayMode.Head:
                    return CreateGrid(ConflictsSummary.HeadDiffs, InitHeadGrid, filter);
                case ConflictsDisplayMode.Mine:
                    return CreateGrid(ConflictsSummary.MineDiffs, InitMineGrid, filter);
                default:
                    return Option.None;
            }
        }

	    /// <summary>
	    /// Shared by all three modes: it wraps the rows for this unit with the given column setup
	    /// and applies the caller's filter before returning the grid.
	    /// </summary>
	    private Option<IDocumentStatusGrid> CreateGrid<TObj>(IReadOnlyList<TObj> rows, System.Action<IEtoGridConfig<TObj>> initGrid, System.Func<DocumentStatusItem, bool> filter)
			where TObj : DocumentStatusItem
        {
            var grid = new DocumentStatusGrid<TObj>(rows, Unit, initGrid);
            grid.SetFilter(filter);
            return grid;
        }	
    }
    
	/// <summary>
	/// Object view for a conflict row where only mine changed; after the base columns it adds the
	/// mine value, greyed where it equals the base value so that only changed properties show in
	/// black.
	/// </summary>
	internal class MineModifiedConflictObjectLevelState : ObjectLevelState
	{
		public MineModifiedConflictObjectLevelState(DocumentStatusItem item) : base(item) { }

		protected override void InitGrid(IEtoGridConfig<ObjectStatusItem> config)
		{
			base.InitGrid(config);

			config.AddTextColumn(Resources.DiffSource_Mine, 10, r => r.MineValue).WrapContents()
				.ForeColor(r => r.BaseValue == r.MineValue ? Colors.Gray : Colors.Black);
		}
	}
    /// <summary>
    /// Same layout as the conflict variant, but it reads NewValue, the value a plain modification
    /// row carries, instead of MineValue.
    /// </summary>
    internal class MineModifiedObjectLevelState : ObjectLevelState
    {
        public MineModifiedObjectLevelState(DocumentStatusItem item) : base(item) { }

        protected override void InitGrid(IEtoGridConfig<ObjectStatusItem> config)
        {
            base.InitGrid(config);
            
            config.AddTextColumn(Resources.DiffSource_Mine, 10, r => r.NewValue).WrapContents()
                .ForeColor(r => r.BaseValue == r.NewValue ? Colors.Gray : Colors.Black);
        }
    }
    
    /// <summary>
    /// Document-level state for a unit with local modifications only, in which every row is
    /// captioned as mine.
    /// </summary>
    internal class ModificationState : IDocumentLevelState
    {
        private readonly IEnumerable<ModificationRow> modificationItems;

		public ModificationState(IEnumerable<ModificationRow> modificationItems, IStorageUnit unit)
		{
			this.modificationItems = modificationItems;
			Unit = unit;
		}

        public IStorageUnit Unit { get; }

        public Option<IDocumentStatusGrid> CreateGrid(System.Func<DocumentStatusItem, bool> filter = null)
        {
            var listUnits = new DocumentStatusGrid<ModificationRow>(modificationItems, Unit, InitDocumentStatusGrid);
            listUnits.SetFilter(filter);
            return listUnits;
        }
        
        private static void InitDocumentStatusGrid(IEtoGridConfig<ModificationRow> config)
        {
            config.AddIconColumn(r => r.Icon);

            config.AddTextColumn("Element", 30, r => r.ElementText);
            config.AddIconColumn(r => RevUtil.GetEtoIcon(r.NewStatus));
            config.AddTextColumn(Resources.DiffSource_Mine, 100, r => r.NewStatus.GetCaption()).FixedWidth();
        }

		public Option<ObjectLevelState> GetObjectLevelState(DocumentStatusItem item)
		{
		    // Any row with property items opens the mine view; unlike the legacy conflict state,
		    // the row's status is not checked here.
		    if (item.ObjectStatusItems.Any())
				return new MineModifiedObjectLevelState(item);

			return Option.None;
		}
	}
    
    /// <summary>
    /// Base for the property grids: it holds the selected row and lets subclasses add columns
    /// through InitGrid.
    /// </summary>
    internal class ObjectLevelState
    {
		private readonly DocumentStatusItem item;

		protected ObjectLevelState(DocumentStatusItem item)
		{
			this.item = item;
		}

		public ObjectStatusGrid CreateContent(System.Func<ObjectStatusItem, bool> filter = null)
		{
			// Data and columns are passed as callbacks rather than as a list, so the grid gets the
			// row's items through InitData.
			var result = new ObjectStatusGrid(InitData, InitGrid);
			result.SetFilter(filter);
			return result;
		}

		private IEnumerable<ObjectStatusItem> InitData()
		{
			// A null row produces an empty grid instead of an exception.
			return item?.ObjectStatusItems ?? Enumerable.Empty<ObjectStatusItem>();
		}

	    protected virtual void InitGrid(IEtoGridConfig<ObjectStatusItem> config)
		{
			// Uses cell-level selection and no toolbar, and the Base column is always grey because
			// it is the reference value.
			config.FullRowSelect = false;
			config.ShowToolbar = false;
			config.AddTextColumn("Property", 10, r => r.PropertyName).WrapContents();
			config.AddTextColumn(Resources.DiffSource_Base, 10, r => r.BaseValue).WrapContents().ForeColor(r => Colors.Gray);
		}
    }
    
    /// <summary>
    /// Document-level state for a tree-conflicted unit, where Unit.TreeConflict rather than a mode
    /// decides which side is shown.
    /// </summary>
    internal class TreeConflictState : IDocumentLevelState
    {
        private readonly IEnumerable<ModificationRow> modificationItems;

        public TreeConflictState(IEnumerable<ModificationRow> modificationItems, IStorageUnit unit)
        {
			this.modificationItems = modificationItems;
            Unit = unit;
        }
        public IStorageUnit Unit { get; }
        public Option<IDocumentStatusGrid> CreateGrid(System.Func<DocumentStatusItem, bool> filter = null)
        {
			var listUnits = new DocumentStatusGrid<ModificationRow>(modificationItems, Unit, InitDocumentStatusGrid);
			listUnits.SetFilter(filter);
			return listUnits;
        }

		private void InitDocumentStatusGrid(IEtoGridConfig<ModificationRow> config)
		{
			string tabName;
			// LocalState labels the status column as mine and IncomingState labels it as head; any
			// other value throws when this column setup runs, so the unit must be one of those two
			// kinds.
			if(Unit.TreeConflict == TreeConflictType.LocalState)
			{
				tabName = Resources.DiffSource_Mine;
			}
			else if(Unit.TreeConflict == TreeConflictType.IncomingState)
			{
				tabName = Resources.DiffSource_Head;
			}
			else
			{
				throw new System.InvalidOperationException();
			}

			config.AddIconColumn(r => r.Icon);

			config.AddTextColumn("Element", 30, r => r.ElementText);
			config.AddIconColumn(r => RevUtil.GetEtoIcon(r.NewStatus));
			config.AddTextColumn(tabName, 100, r => r.NewStatus.GetCaption()).FixedWidth();
		}

		public Option<ObjectLevelState> GetObjectLevelState(DocumentStatusItem item)
		{
			// This check runs before the tree-conflict switch, so a row with no property items
			// returns None even for a unit whose conflict kind would throw below.
			if(!item.ObjectStatusItems.Any())
			{
				return Option.None;
			}

            switch (Unit.TreeConflict)
            {
			// The side follows the same LocalState and IncomingState mapping used for the column
			// header.
			case TreeConflictType.LocalState:
				return new MineModifiedObjectLevelState(item);
			case TreeConflictType.IncomingState:
				return new HeadModifiedObjectLevelState(item);
			default:
				throw new System.InvalidOperationException();
			}
		}
	}
}
