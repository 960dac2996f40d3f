/*
 * Tracks browser processes: SetProcessesList supplies process info, BrowserProcesses exposes the
 * current list, ProcessesChanged signals changes, and tracking can be switched on or off.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Controls;

public interface IProcessInfoProvider 
{
    event Action ProcessesChanged;

    IReadOnlyList<BrowserProcess> BrowserProcesses { get; }

    bool ProcessTrackingEnabled { get; set; }

    void SetProcessesList(List<BrowserProcessInfo> processes);
}
