/*
 * Application lifetime contract: RaiseClosing returns a Result, RaiseClosed fires Closed, and
 * Close closes.
 */
using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls;

public interface IApplicationManager
{
    event Action Closed;

    event EventHandler<AppClosingEventArgs> Closing;

    void RaiseClosed();

    Result RaiseClosing();

    void Close();
}
