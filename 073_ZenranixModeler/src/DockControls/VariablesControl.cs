/*
 * Shows the variables of the paused microflow chosen in the debugger UI as a lazily loaded tree,
 * and swaps in a hint label when none is chosen. Each change of selection builds a fresh
 * VariablesTreeModel. Double-clicking a simple value opens its full text in a dialog.
 */
using System.Windows.Forms;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Debugger;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.DockControls
{
    public partial class VariablesControl : ModelerDockControl, IVariablesControl
    {
        private readonly IDebuggerController debuggerController;
        private readonly IDebuggerUI debuggerUI;

        public VariablesControl()
        {
            InitializeComponent();

            debuggerController = DIContainer.ServiceLocator.Resolve<IDebuggerController>();
            debuggerUI = DIContainer.ServiceLocator.Resolve<IDebuggerUI>();

            debuggerUI.OnSelectedPausedMicroflowChanged += DebuggerControlOnSelectedPausedMicroflowChanged;
        }

        private void DebuggerControlOnSelectedPausedMicroflowChanged(PausedMicroflow pausedMicroflow)
        {
            if (pausedMicroflow == null)
            {
                emptyLabel.Show();
                trvVariables.Hide();
                // Dropping the model releases the values of the previous selection.
                trvVariables.Model = null;
            }
            else
            {
                emptyLabel.Hide();
                trvVariables.Show();
                // Nanoflows get a model that discards the children of collapsed nodes, so
                // expanding them again fetches them anew.
                trvVariables.Model = new VariablesTreeModel(debuggerController, pausedMicroflow?.DebugEvent, pausedMicroflow?.Microflow is Nanoflow);
            }
        }

        private void trvVariables_NodeMouseDoubleClick(object sender, TreeNodeAdvMouseEventArgs e)
        {
            var simpleValue = e.Node.Tag as SimpleValue;
            if (simpleValue != null)
                new ShowValueForm(simpleValue.FullValue).ShowDialog();
        }
    }
}
