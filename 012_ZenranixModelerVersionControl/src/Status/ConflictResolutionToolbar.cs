/*
 * Builds the conflict resolution toolbar: three resolve buttons that share one command, then
 * accept and cancel buttons and the purely visual changes toggle. Each resolve button passes its
 * own action as the command parameter, so the single handler behind resolveCommand can tell the
 * three buttons apart.
 */
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Status
{
    internal class ConflictResolutionToolbar : VersionControlToolbar
    {
        private readonly RelayCommand<ConflictResolutionAction> resolveCommand;
        private readonly RelayCommand acceptCommand;
        private readonly RelayCommand cancelCommand;

        public ConflictResolutionToolbar(RelayCommand backCommand, RelayCommand goToCommand, System.Action showPurelyVisualChangesChangedHandler, RelayCommand<ConflictResolutionAction> resolveCommand, RelayCommand acceptCommand, RelayCommand cancelCommand)
            : base(backCommand, goToCommand, showPurelyVisualChangesChangedHandler)
        {
            this.resolveCommand = resolveCommand;
            this.acceptCommand = acceptCommand;
            this.cancelCommand = cancelCommand;
            // Runs after the fields are assigned, because the buttons it adds read resolveCommand,
            // acceptCommand and cancelCommand.
            CollectControls();
        }

        private void CollectControls()
        {
            AddSeparatorIfNecessary();
            AddResolveButton(EtoIcons.User, ConflictResolutionAction.ResolveUsingMine);
            AddResolveButton(EtoIcons.Users, ConflictResolutionAction.ResolveUsingTheirs);
            AddResolveButton(EtoIcons.Check, ConflictResolutionAction.MarkAsResolved);

            AddSeparatorIfNecessary();

            AddButton(EtoIcons.Save, acceptCommand, "Accept and Exit");
            AddButton(EtoIcons.StopSolid, cancelCommand, "Cancel");
            AddPurelyVisualChangesToggleButton();
        }

        private void AddResolveButton(Eto.Drawing.Image icon, ConflictResolutionAction action)
        {
            ButtonViewModel buttonViewModel = AddButton(icon, resolveCommand, action.GetCaption());
            // This parameter is what resolveCommand receives on click; for example, the Users
            // button hands it ResolveUsingTheirs.
            buttonViewModel.CommandParameter = action;
        }

        public override void UpdateCommands()
        {
            base.UpdateCommands();
            // Refreshes the shared resolve command as well, so all three resolve buttons
            // re-evaluate whether they are enabled.
            resolveCommand.UpdateCanExecute();
        }
    }
}
