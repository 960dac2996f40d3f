/*
 * Contract for the object that tracks the assist service's status: callers report the start,
 * completion and failure of Mars API calls, the start and success of pings, and microflow
 * visibility, and it raises AssistServiceStateUpdated with a public status.
 */
using System;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.Core.Gui;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    public interface IAssistServiceState : IDisposable
    {
        event Action<AssistServiceStatus> AssistServiceStateUpdated;
        void MarsApiCallInitiated();
        void MarsApiCallCompleted();
        void PingSucceeded();
        void MarsApiCallFailed();
        void PingingStarted();
        void OnMicroflowVisible();
        void OnMicroflowNotVisible();
    }

    public interface IAssistServiceStateFactory
    {
        IAssistServiceState Create(IAssistService assistService, IMicroflowContextChangeDetector microflowContextChangeDetector, ITabbedEditorManager tabbedEditorManager);
    }
}
