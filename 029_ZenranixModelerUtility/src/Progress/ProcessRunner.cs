using System;
using System.ComponentModel;
using System.Windows.Forms;
using Zenranix.Modeler.Utility.NotificationWindows;

namespace Zenranix.Modeler.Utility.Progress {
  /// <summary>
  /// Implementation of <see cref="IProgressInfo"/> and <see cref="IProcessRunner"/>.
  /// Shows the progress dialog window. Use <see cref="ProgressUtil.Do(bool,bool,System.Action{IProgressInfo})"/> to run a process using
  /// a progress bar.
  /// </summary>
  public class ProcessRunner : IProcessRunner, IProgressInfo {
    /// <summary>
    /// The associated process
    /// </summary>
    private readonly IProcess process;
    /// <summary>
    /// Written by the worker thread and read through ReportsProgress while the form refreshes.
    /// </summary>
    private Step _currentStep;
    private ProgressForm _form;
    private Exception _error;

    /// <summary>
    /// True if the a cancellation was requested.
    /// </summary>
    public bool CancellationPending { get; private set; }
    /// <summary>
    /// Set to true if the Step caused the cancellation.
    /// </summary>
    public bool Cancelled { get; set; }
    /// <summary>
    /// The current progress message.
    /// </summary>
    internal string ProgressMessage { get; private set; }
    /// <summary>
    /// The current progress percentage, or 0 if no progress could be reported.
    /// </summary>
    internal int ProgressPercentage { get; private set; }

    /// <summary>
    /// Constructor
    /// </summary>
    public ProcessRunner(IProcess process) {
      this.process = process;
    }

    internal bool ReportsProgress {
      get {
        return _currentStep != null && _currentStep.ReportsProgress;
      }
    }

    /// <summary>
    /// The associated process.
    /// </summary>
    public IProcess Process {
      get {
        return process;
      }
    }

    /// <summary>
    /// Run all steps of the process, showing a dialog with a progress bar.
    /// </summary>
    /// <returns>True if all steps were ran.</returns>
    public bool Run() {
      ProgressMessage = "Initializing...";
      ProgressPercentage = 0;

      _form = new ProgressForm(this);

      // Blocks until the form closes; worker_RunWorkerCompleted closes it once the steps end.
      _form.ShowDialog();

      // An exception thrown by a step is captured by the BackgroundWorker and rethrown here,
      // wrapped, on the thread that called Run.
      if (_error != null) {
        throw new ProgressException(_error);
      }

      // False when the user requested cancellation or a step set Cancelled.
      return !CancellationPending && !Cancelled;
    }

    internal void Start() {
      // BackgroundWorker raises RunWorkerCompleted through the synchronization context that was
      // current when RunWorkerAsync was called.
      var worker = new BackgroundWorker();
      worker.DoWork += worker_DoWork;
      worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
      worker.RunWorkerAsync();
    }

    private void worker_DoWork(object sender, DoWorkEventArgs e) {
      foreach (var step in process.Steps) {
        _currentStep = step;
        RunStep(step);

        // Checked only between steps. A running step must poll CancellationPending itself to stop
        // sooner.
        if (CancellationPending || Cancelled) { // stop processing
          break;
        }
      }
      _form.Refresh();
    }

    /// <summary>
    /// _error is assigned in the same handler that closes the form, before ShowDialog in Run
    /// returns and reads it.
    /// </summary>
    private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
      _form.Close();
      _error = e.Error;
    }

    private void RunStep(Step step) {
      step.State = StepState.Running;
      _form.Refresh();
      step.Run(this);
      // Reached only when the step returns normally; an exception leaves the step in the Running
      // state.
      step.State = StepState.Finished;
    }

    internal void Cancel() {
      CancellationPending = true;
      _form.Refresh();
    }

    #region IProgressInfo implementation
    /// <summary>
    /// See <see cref="IProgressInfo"/>
    /// </summary>
    public void ReportMessage(string message) {
      ProgressMessage = message;
      _form.Refresh();
    }
    /// <summary>
    /// See <see cref="IProgressInfo"/>
    /// </summary>
    public void ReportProgress(long current, long total) {
      // Integer division truncates, so 3 of 8 gives 37. A total of 0 or less gives 0 instead of
      // dividing by zero. The multiplication is done in long before narrowing to int.
      ProgressPercentage = total < 1 ? 0 : (int)((100 * current) / total);
      _form.Refresh();
    }
    #endregion
  }
}
