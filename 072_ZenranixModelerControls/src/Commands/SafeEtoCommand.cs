/*
 * A command whose Executed handler is skipped whenever Enabled is false, even when execution is
 * triggered directly.
 */
using System;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Commands
{
    public class SafeEtoCommand : Command
    {
        public SafeEtoCommand(EventHandler<EventArgs> execute) : base(execute)
        {
        }

        protected override void OnExecuted(EventArgs e)
        {
            if (!Enabled)
                return;

            base.OnExecuted(e);
        }
    }
}
