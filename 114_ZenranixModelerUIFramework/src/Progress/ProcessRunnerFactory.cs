/*
 * Builds one ProcessRunner per process and attaches its progress form, choosing the simple Eto
 * dialog or the spec-based form from the current settings. The runner is returned without being
 * run, and the runner and its form hold references to each other.
 */
using Eto.Forms;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Progress;
using System;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.UIFramework.Progress;

[Service]
internal class ProcessRunnerFactory : IProcessRunnerFactory
{
    private readonly IDialogManager dialogManager;
    private readonly ILogManager logManager;
    private readonly IProgressSettings progressSettings;

    public ProcessRunnerFactory(IDialogManager dialogManager, ILogManager logManager, IProgressSettings progressSettings)
    {
        this.dialogManager = dialogManager;
        this.logManager = logManager;
        this.progressSettings = progressSettings;
    }

    public IProcessRunner Create(IProcess process)
    {
        var processRunner = new ProcessRunner(logManager, process);

        // SimpleProgressForm is a real Eto dialog, so it is constructed on the UI thread.
        // ProgressFormSpec only describes a form, which the dialog manager builds later. The
        // setting is read on every call, so changing it affects only runners created afterwards.
        processRunner.ProgressForm = progressSettings.EnableSimpleProgress
            ? Application.Instance.Invoke(() => new SimpleProgressForm(processRunner))
            : new ProgressFormSpec(processRunner, dialogManager);

        return processRunner;
    }
}
