/*
 * Analytics event that records whether stopping the app succeeded.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
  public class StopAppApplicationEvent : IApplicationEvent
  {
    private readonly string result;

    public string ApplicationEventType => "STOP_APP";

    public StopAppApplicationEvent(bool stoppedSuccessfully)
    {
      // The bool is mapped onto the OperationResult enum so that its name, Success or Failure, is
      // sent.
      result = Enum.GetName(typeof(OperationResult), stoppedSuccessfully ? OperationResult.Success : OperationResult.Failure);
    }

    public Dictionary<string, string> ToDictionary()
    {
      return new Dictionary<string, string>
      {
        {"run_stop_result", result}
      };
    }
  }
}
