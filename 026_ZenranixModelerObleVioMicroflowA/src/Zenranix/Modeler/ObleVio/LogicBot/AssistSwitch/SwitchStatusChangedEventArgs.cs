/*
 * Event data holding the status being moved to and whether sign-in or sign-out caused the change;
 * that flag defaults to false.
 */
using System;

namespace Zenranix.Modeler.ObleVio.LogicBot.AssistSwitch
{
    public class SwitchStatusChangedEventArgs : EventArgs
    {
        public SwitchStatusChangedEventArgs(SwitchStatus newStatus, bool stateIsChangedByUserState = false)
        {
            NewStatus = newStatus;
            StateIsChangedByUserState = stateIsChangedByUserState;
        }

        public SwitchStatus NewStatus { get; }
        public bool StateIsChangedByUserState { get; }
    }
}
