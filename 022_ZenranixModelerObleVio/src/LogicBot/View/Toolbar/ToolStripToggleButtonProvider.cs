/*
 * Inserts the Logic Bot toggle into a host toolbar. It places a separator, the toggle button and a
 * caption label, all right-aligned, just after the given index. The button writes its state to the
 * shared assist switch. A StatusChanged subscription keeps the button in step when the switch is
 * changed elsewhere.
 */
using System.Windows.Forms;
using Zenranix.Modeler.ObleVio.LogicBot.AssistSwitch;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Settings;

namespace Zenranix.Modeler.ObleVio.LogicBot.View.Toolbar
{
    [Service]
    class ToolStripToggleButtonProvider : IToggleButtonProvider
    {
        private readonly IAssistSwitch assistSwitch;
        private readonly IMarketRestrictions marketRestrictions;

        public ToolStripToggleButtonProvider(IAssistSwitch assistSwitch, IMarketRestrictions marketRestrictions)
        {
            this.assistSwitch = assistSwitch;
            this.marketRestrictions = marketRestrictions;
        }

        public void InsertToggleButton(object toolbar, int index, ref ToggleStripButton toggleStripButton)
        {
            // Nothing is inserted, and the ref argument is left as it was, when market
            // restrictions disable the assist or the toolbar is not a ToolStrip.
            if (marketRestrictions.ZenranixAssistDisabled || !(toolbar is ToolStrip stripToolbar)) return;

            index++;

            var label = new ToolStripLabel
            {
                Alignment = ToolStripItemAlignment.Right,
                Name = "lbEnableBtn",
                Text = "ObleVio Logic Bot"
            };
            // Each insert at the same index pushes earlier items to the right. For an incoming
            // index of 3, the items end up at 4 (separator), 5 (button) and 6 (label).
            stripToolbar.Items.Insert(index, label);

            var btn = ToggleButtonBuilder.Create()
                .WithDefaultStateImages()
                .WithDefaultOnStateChangeHandler(assistSwitch)
                .WithInitialState(assistSwitch)
                .BuildToggleButton();
            btn.Alignment = ToolStripItemAlignment.Right;
            stripToolbar.Items.Insert(index, btn);

            stripToolbar.Items.Insert(index, new ToolStripSeparator { Alignment = ToolStripItemAlignment.Right });

            // If the switch raises StatusChanged for a change the button made itself, the State
            // setter sees an equal value and raises nothing again.
            assistSwitch.StatusChanged += (sender, args) =>
            {
                btn.State = args.NewStatus;
            };

            toggleStripButton = btn;
        }
    }
}
