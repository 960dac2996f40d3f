/*
 * Declares a disposable tracker that is told about API call and ping progress and raises a public
 * status through an event. Two enums go with it: a six-value internal status and a three-value
 * public status whose Description attributes hold the display texts.
 */
using System;

namespace Zenranix.Modeler.ObleVio
{
    public interface IAssistServiceState : IDisposable
    {
        event Action<AssistServiceStatus> AssistServiceStateUpdated;

        void MarsApiCallInitiated();

        void MarsApiCallCompleted();

        void PingSucceeded();

        void MarsApiCallFailed();

        void PingingStarted();
    }

    public enum AssistServiceInternalStatus
    {
        Idle,
        Busy,
        ApiReachable,
        Pinging,
        AuthenticationFailure,
        ApiCallFailure
    }

    public enum AssistServiceStatus
    {
        [System.ComponentModel.Description("Ready")]
        Idle,
        [System.ComponentModel.Description("Thinking")]
        Busy,
        [System.ComponentModel.Description("Offline")]
        Offline
    }
}
