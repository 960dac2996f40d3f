/*
 * Creates a data snapshot for a project through dialogs and then offers to commit it.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    public class RevSnapshotterUI : IRevSnapshotterUI
    {
        private readonly IRevCommitter revCommitter;
        private readonly IRevSnapshotter revSnapshotter;
        private readonly IDialogs dialogs;

        public RevSnapshotterUI(IRevCommitter revCommitterFactory,
                                IRevSnapshotter revSnapshotter,
                                IDialogs dialogs)
        {
            this.revCommitter = revCommitterFactory;
            this.revSnapshotter = revSnapshotter;
            this.dialogs = dialogs;
        }

        /// <summary>
        /// Steps in order: stop with an info dialog when there is no data, ask before overwriting
        /// an existing snapshot, create the snapshot, then offer an interactive commit with the
        /// default message and source. The commit result is not used.
        /// </summary>
        public void CreateSnapshot(IProject project)
        {
            if (!revSnapshotter.DataExists(project))
            {
                dialogs.Info("Failed to add snapshot data because there is no data yet." +
                              Environment.NewLine +
                              Environment.NewLine +
                              "Run your application locally to create data.");
                return;
            }

            if (revSnapshotter.SnapshotExists(project) && !dialogs.AskWarning("A data snapshot already exists. Do you want to overwrite it?"))
            {
                return;
            }

            revSnapshotter.CreateSnapshot(project);

            if (dialogs.AskInfo("The data snapshot has been created. Do you want to commit now?"))
            {
                revCommitter.Commit(project);
            }
        }
    }
}
