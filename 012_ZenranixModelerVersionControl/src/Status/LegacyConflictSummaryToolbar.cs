/*
 * Shows the legacy conflict summary: a Show label, three radio buttons that choose between
 * conflicts, my changes and head changes, and the purely visual changes toggle. The chosen mode
 * lives in ConflictsDisplayMode. A radio click sets it, SetProperty raises the change
 * notification, and the AddPropertyEvent handlers then report the new mode to
 * conflictModeChangedAction and set each radio's Checked flag to match. The change counts given at
 * construction only feed the button captions.
 */
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.VersionControl.View.Properties;

namespace Zenranix.Modeler.VersionControl.Status
{
    public class LegacyConflictSummaryToolbar : VersionControlToolbar
    {
        /// <summary>
        /// All three radios share this name, so they form one group.
        /// </summary>
        private const string CONFLICT_BUTTONS_GROUP_NAME = "ConflictButtons"; 
        /// <summary>
        /// Kept so that the mode handlers can set Checked and CollectControls can rewrite the
        /// labels after the buttons are created.
        /// </summary>
        private RadioButtonViewModel showConflictsButtonViewModel;
        private RadioButtonViewModel showMyChangesButtonViewModel;
        private RadioButtonViewModel showTheirChangesButtonViewModel;
        private readonly int mineChangesCount;
        private readonly int theirChangesCount;
        /// <summary>
        /// Backing field for ConflictsDisplayMode; after construction it is read and written only
        /// through that property.
        /// </summary>
        private ConflictsDisplayMode conflictsDisplayMode;

        public LegacyConflictSummaryToolbar(RelayCommand backCommand, RelayCommand goToCommand, System.Action<ConflictsDisplayMode> conflictModeChangedAction, System.Action showPurelyVisualChangesChangedAction, (int Mine, int Their) changesCounts)
            : base(backCommand, goToCommand, showPurelyVisualChangesChangedAction)
        {
            (int mineChangesCount, int theirChangesCount) = changesCounts;
            this.mineChangesCount = mineChangesCount;
            this.theirChangesCount = theirChangesCount;

            // Set before any handler is attached, so this starting value is not reported to
            // conflictModeChangedAction.
            ConflictsDisplayMode = ConflictsDisplayMode.Conflicts;

            // Every later mode change, from any radio, is passed to the caller with the new value.
            Binding.AddPropertyEvent(this, tb => tb.ConflictsDisplayMode, 
                (sender, args) =>
                {
                    conflictModeChangedAction.Invoke(ConflictsDisplayMode);
                });
            
            Binding.AddPropertyEvent(this, tb => tb.ShowPurelyVisualChanges, 
                (sender, args) =>
                {
                    showPurelyVisualChangesChangedAction.Invoke();
                });
            
            CollectControls();
        }

        private ConflictsDisplayMode ConflictsDisplayMode
        {
            get => conflictsDisplayMode;
            set => SetProperty(ref conflictsDisplayMode, value);
        }

        private void CollectControls()
        {
            AddLabel("Show", ToolBarItemAlignment.Right);
            CreateShowConflictsButton();
            CreateShowMyChangesButton();
            CreateHeadChangesButton();
            AddPurelyVisualChangesToggleButton();

            // The labels are set again from the stored counts; for example, a mineChangesCount of
            // 3 gives Changes in mine (3).
            this.showMyChangesButtonViewModel.Label = $"Changes in mine ({mineChangesCount})";
            this.showTheirChangesButtonViewModel.Label = GetHeadCaption(theirChangesCount);
        }

        private void CreateShowConflictsButton()
        {
            this.showConflictsButtonViewModel = AddRadioButton(
                CONFLICT_BUTTONS_GROUP_NAME, 
                EtoIcons.Critical,
                () => ConflictsDisplayMode = ConflictsDisplayMode.Conflicts, 
                "Conflicts", 
                null, 
                false, 
                ToolBarItemAlignment.Right);

            // Each create method attaches its own handler, so a single mode change updates all
            // three radios and the radio matching the new mode becomes the checked one.
            Binding.AddPropertyEvent(this, tb => tb.ConflictsDisplayMode, 
                (sender, args) =>
                {
                    this.showConflictsButtonViewModel.Checked = ConflictsDisplayMode == ConflictsDisplayMode.Conflicts;
                });   
        }

        private void CreateShowMyChangesButton()
        {
            this.showMyChangesButtonViewModel = AddRadioButton(
                CONFLICT_BUTTONS_GROUP_NAME, 
                EtoIcons.User,
                () => ConflictsDisplayMode = ConflictsDisplayMode.Mine, 
                $"Changes in mine ({mineChangesCount})", 
                null,
                false, 
                ToolBarItemAlignment.Right);

            Binding.AddPropertyEvent(this, tb => tb.ConflictsDisplayMode, 
                (sender, args) =>
                {
                    this.showMyChangesButtonViewModel.Checked = ConflictsDisplayMode == ConflictsDisplayMode.Mine;
                });     
        }
        
        private void CreateHeadChangesButton()
        {
            this.showTheirChangesButtonViewModel = AddRadioButton(
                CONFLICT_BUTTONS_GROUP_NAME, 
                EtoIcons.Users,
                () => ConflictsDisplayMode = ConflictsDisplayMode.Head, 
                GetHeadCaption(theirChangesCount), 
                null, 
                false, 
                ToolBarItemAlignment.Right);

            Binding.AddPropertyEvent(this, tb => tb.ConflictsDisplayMode, 
                (sender, args) =>
                {
                    this.showTheirChangesButtonViewModel.Checked = ConflictsDisplayMode == ConflictsDisplayMode.Head;
                });
        }
        
        /// <summary>
        /// Static, and used both when the button is created and in CollectControls. For example, a
        /// count of 5 gives Changes in, then the Head resource text lower-cased in the current
        /// culture, then (5).
        /// </summary>
        private static string GetHeadCaption(int theirChangesCount)
        {
            return $"Changes in {Resources.DiffSource_Head.ToLower()} ({theirChangesCount})";
        }
    }
}
