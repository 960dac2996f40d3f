/*
 * Declares the disposable assist switch contract, with its change events and current status, and
 * the status values it can report, Pending among them.
 */
using System;

namespace Zenranix.Modeler.ObleVio.LogicBot.AssistSwitch
{
    public interface IAssistSwitch : IDisposable
    {
        event EventHandler<SwitchStatusChangedEventArgs> StatusChanged;
        event EventHandler<SwitchStatusChangedEventArgs> StatusChanging;

        bool IsDisposed { get; }

        SwitchStatus CurrentStatus { get; set; }
    }

    public enum SwitchStatus
    {
        On,
        Off,
        OffUntilNextLaunch,
        Pending
    }
}
