/*
 * Progress sink that discards all messages and progress values but still supports cancellation
 * through its own token source, so work can run without a visible progress display.
 */
using System.Threading;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Utility.Progress;

public class SilentProgressInfo : IProgressInfo
{
    private readonly CancellationTokenSource cancellationTokenSource = new ();

    public CancellationToken CancellationToken { get; }

    public bool IsCancellationRequested => this.CancellationToken.IsCancellationRequested;

    public bool CancellationPending => this.IsCancellationRequested;

    /// <summary>
    /// Setting true cancels the token; setting false is ignored, so once cancelled this object
    /// stays cancelled and all three flags keep reading true.
    /// </summary>
    public bool Cancelled { get => this.IsCancellationRequested; set { if (value) this.RequestCancellation(); } }

    public SilentProgressInfo() => this.CancellationToken = this.cancellationTokenSource.Token;

    public void ReportMessage(LocalizableString message)
    {
    }

    public void ReportProgress(long current, long total)
    {
    }

    public void RequestCancellation() => this.cancellationTokenSource.Cancel();

    public void ThrowIfCancellationRequested() => this.CancellationToken.ThrowIfCancellationRequested();
}
