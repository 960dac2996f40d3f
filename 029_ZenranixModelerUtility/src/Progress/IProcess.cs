/*
 * Describes a titled, optionally cancellable process made of steps, each added with a title, a
 * progress flag and an action that receives progress info.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Utility.Progress
{
    public interface IProcess
    {
        string Title { get; }
        bool AllowCancel { get; }
        IEnumerable<Step> Steps { get; }
        void AddStep(string title, bool reportsProgress, Action<IProgressInfo> action);
    }
}
