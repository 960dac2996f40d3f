/*
 * Given to step actions so they can report messages and progress as current of total, and check or
 * set cancellation.
 */
using System;

namespace Zenranix.Modeler.Utility.Progress
{
    public interface IProgressInfo
    {
        bool CancellationPending { get; }
        bool Cancelled { get; set; }
        void ReportMessage(string message);
        void ReportProgress(long current, long total);
    }
}
