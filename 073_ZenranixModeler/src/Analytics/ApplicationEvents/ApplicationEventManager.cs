/*
 * Sends analytics events to an event registry. The public entry points either pass a finished
 * event straight to the registry or give a factory delegate to the private Register overload. That
 * overload builds the event from one of four creator services, then registers it. Errors on the
 * delegate path and on the consistency-error path are caught and logged at error level, not thrown
 * to the caller. FlushAsync only forwards to the registry.
 */
using System;
using System.Threading.Tasks;
using Zenranix.Modeler.Analytics.ApplicationEvents.Creators;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;


namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
  [Service]
  public class ApplicationEventManager : IApplicationEventManager
  {
    private readonly IApplicationEventRegistry eventRegistry;
    private readonly ILogManager logManager;
    private readonly IMicroflowApplicationEventCreator microflowApplicationEventCreator;
    private readonly IConsistencyErrorStatusEventCreator consistencyErrorStatusEventCreator;
    private readonly ISessionStartEventCreator sessionStartEventCreator;
    private readonly IOpenProjectEventCreator openProjectEventCreator;


    public ApplicationEventManager(IApplicationEventRegistry eventRegistry, ILogManager logManager,
      IMicroflowApplicationEventCreator microflowApplicationEventCreator,
      IConsistencyErrorStatusEventCreator consistencyErrorStatusEventCreator,
      ISessionStartEventCreator sessionStartEventCreator,
      IOpenProjectEventCreator openProjectEventCreator
    )
    {
      this.eventRegistry = eventRegistry;
      this.logManager = logManager;
      this.microflowApplicationEventCreator = microflowApplicationEventCreator;
      this.consistencyErrorStatusEventCreator = consistencyErrorStatusEventCreator;
      this.sessionStartEventCreator = sessionStartEventCreator;
      this.openProjectEventCreator = openProjectEventCreator;
    }

    /// <summary>
    /// Not wrapped in a try/catch, so an exception from the registry reaches the caller, unlike
    /// every other entry point here.
    /// </summary>
    public void Register(IApplicationEvent applicationEvent)
    {
      eventRegistry.Register(applicationEvent);
    }

    public void RegisterConsistencyErrorStatus(IProblems problems)
    {
      try
      {
        var events = consistencyErrorStatusEventCreator.GetApplicationEvents(problems);
        // Each produced event is registered in sequence order. If one of them throws, the events
        // after it are not registered and the error is logged once.
        events.ForEach(Register);
      }
      catch (Exception ex)
      {
        LogError("Error while trying to register application event.", ex);
      }
    }

    private void LogError(string message, Exception e)
    {
      logManager.GetCurrentClassLogger().Log(LogLevel.Error, message, e);
    }

    public async Task FlushAsync()
    {
      await eventRegistry.FlushAsync();
    }

    public void RegisterMicroflowObjectDeleted(Guid deletedObjectId, IDocument containingDocument)
    {
      // The lambda defers the creator call, so that an exception thrown while building the event
      // is caught and logged by the private Register overload.
      Register(() => microflowApplicationEventCreator.GetDeleteApplicationEvent(deletedObjectId, containingDocument));
    }

    public void RegisterMicroflowObjectCreated(IMicroflowObject microflowObject)
    {
      Register(() => microflowApplicationEventCreator.GetCreateApplicationEvent(microflowObject));
    }

    public void RegisterSessionStart()
    {
      // A method group is passed as the factory, so the creator runs only inside the guarded try
      // block.
      Register(sessionStartEventCreator.GetApplicationEvent);
    }

    public void RegisterProjectOpened(IProject project)
    {
      Register(() => openProjectEventCreator.GetApplicationEvent(project));
    }

    /// <summary>
    /// Builds and registers inside one try block, so a failure in either the creator or the
    /// registry is logged and the caller carries on.
    /// </summary>
    private void Register(Func<IApplicationEvent> createEvent)
    {
      try
      {
        var applicationEvent = createEvent();
        Register(applicationEvent);
      }
      catch (Exception e)
      {
        LogError("ApplicationEventManager encountered an exception while attempting to register an application event", e);
      }
    }
  }
}
