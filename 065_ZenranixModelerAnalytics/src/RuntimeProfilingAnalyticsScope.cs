/*
 * Times an operation and, when the scope is accepted, sends a runtime profiling event with the
 * start time, elapsed time and outcome. Execute creates the scope, runs the operation, then
 * accepts either success or the thrown exception.
 */
using System;
using System.Diagnostics;

using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Analytics.Scoped;

namespace Zenranix.Modeler.Analytics;

public class RuntimeProfilingAnalyticsScope :
	AnalyticsScope
{
	private readonly string eventType;
	private readonly string deploymentId;
	private readonly DateTimeOffset runtimeInitializationStart;
	private readonly Stopwatch runtimeInitializationWatch;

	private RuntimeProfilingAnalyticsScope(
		IAnalyticsEventManager eventManager,
		string eventType,
		string deploymentId
	) : base(eventManager)
	{
		this.eventType = eventType;
		this.deploymentId = deploymentId;
		// Timing starts at construction, which is why Open has nothing to do.
		runtimeInitializationStart = DateTimeOffset.Now;
		runtimeInitializationWatch = Stopwatch.StartNew();
	}

	public override void Open()
	{
	}

	protected override void Close()
	{
		SendEvent(
			new RuntimeProfilingAnalyticsEvent(
				eventType,
				deploymentId,
				runtimeInitializationStart,
				runtimeInitializationWatch.Elapsed,
				Option.When(Result != ScopeResult.Success, Reason)
			)
		);
	}

	public static T Execute<T>(
		IAnalyticsEventManager eventManager,
		string eventType,
		string deploymentId,
		Func<T> op
	)
	{
		var scope = new RuntimeProfilingAnalyticsScope(eventManager, eventType, deploymentId);
		try
		{
			var result = op();
			scope.AcceptSuccess();
			return result;
		}
		catch (Exception e)
		{
			scope.AcceptFailure(e);
			// After the failure event is recorded, the exception is rethrown with its original
			// stack.
			throw;
		}
	}

	public static void Execute(
		IAnalyticsEventManager eventManager,
		string eventType,
		[CanBeNull] string deploymentId,
		Action op
	)
	{
		// Without a deployment ID the operation runs untimed and no event is sent.
		if (deploymentId != null)
		{
			Execute(eventManager, eventType, deploymentId, () => { op(); return true; });
		}
		else
		{
			op();
		}
	}
}
