/*
 * Base toolbar for version control views: every instance gets Back and Go to buttons bound to the
 * given commands, and subclasses may add a toggle for purely visual changes. The toggle's value
 * lives in a static field, so all toolbars share it and a new toolbar starts with the last chosen
 * value. A change raises PropertyChanged, which the first constructor routes to the supplied
 * handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Eto.Forms;
using Zenranix.Modeler.Controls.ToolBar;

namespace Zenranix.Modeler.VersionControl.Status
{
    public abstract class VersionControlToolbar : Controls.ToolBar.ToolBar, INotifyPropertyChanged
    {
        private readonly RelayCommand backCommand;
        private readonly RelayCommand goToCommand;

        private Controls.ToolBar.ViewModels.ButtonViewModel backButtonViewModel;
        private Controls.ToolBar.ViewModels.ToggleButtonViewModel showPurelyVisualChangesToggleButton;

        /// <summary>
        /// Static, so the setting carries over between toolbar instances.
        /// </summary>
        private static bool showPurelyVisualChanges;

        protected VersionControlToolbar(RelayCommand backCommand, RelayCommand goToCommand, Action showPurelyVisualChangesChangedHandler)
        {
            this.backCommand = backCommand;
            this.goToCommand = goToCommand;

            // Assigning the shared value to itself compares equal, so SetProperty returns early
            // and no PropertyChanged is raised.
            ShowPurelyVisualChanges = showPurelyVisualChanges;
            Binding.AddPropertyEvent(this, tb => tb.ShowPurelyVisualChanges, (b, c) => showPurelyVisualChangesChangedHandler());

            AddCommonButtons();
        }

        /// <summary>
        /// A toolbar built this way calls no handler when the toggle changes, though the shared
        /// value still updates if the toggle is added.
        /// </summary>
        protected VersionControlToolbar(RelayCommand backCommand, RelayCommand goToCommand)
        {
            this.backCommand = backCommand;
            this.goToCommand = goToCommand;

            AddCommonButtons();
        }

        public bool ShowPurelyVisualChanges
        {
            get => showPurelyVisualChanges;
            private set => SetProperty(ref showPurelyVisualChanges, value);
        }

        private void AddCommonButtons()
        {
            // Kept so that FocusBackButton can focus it later.
            backButtonViewModel = AddButton(Theming.EtoIcons.NavigateBackward, backCommand, "Back", "Go back (Backspace)");
            AddSeparatorIfNecessary();
            AddButton(Theming.EtoIcons.Export, goToCommand, "Go to", "Go to (Enter)");
        }

        protected void AddPurelyVisualChangesToggleButton()
        {
            showPurelyVisualChangesToggleButton = AddToggleButton(null, "Show purely visual changes", "Toggle to show or hide purely visual changes such as moving domain model entities and microflow activities", ShowPurelyVisualChanges, alignment: ToolBarItemAlignment.Right);
            // Each change of the toggle's Checked writes the property, which raises
            // PropertyChanged only when the value actually differs.
            Binding.AddPropertyEvent(showPurelyVisualChangesToggleButton, vm => vm.Checked, (sender, args) => ShowPurelyVisualChanges = showPurelyVisualChangesToggleButton.Checked);
        }

        public void FocusBackButton()
        {
            Focus(backButtonViewModel);
        }

        public virtual void OnSelectionChanged(IList<ProjectStatusItem> selectedItems)
        {
        }

        public virtual void UpdateCommands()
        {
            backCommand.UpdateCanExecute();
            goToCommand.UpdateCanExecute();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = "")
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return;
            }
            storage = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
