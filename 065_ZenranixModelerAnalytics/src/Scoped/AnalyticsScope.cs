/*
 * Base for one-shot analytics scopes. Each scope gets a fresh correlation ID and can be ended only
 * once by an Accept method. That method records a result and a reason, then calls the subclass's
 * Close, which sends events through the event manager.
 */
using System;

using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Analytics.Scoped
{
	public abstract class AnalyticsScope : IAnalyticsScope
	{
		private readonly IAnalyticsEventManager eventManager;

		public string CorrelationId { get; }

		protected string Reason { get; private set; }

		/// <summary>
		/// Starts as Undefined, the enum's default; any other value marks the scope as already
		/// closed.
		/// </summary>
		protected ScopeResult Result { get; private set; }

		protected AnalyticsScope(IAnalyticsEventManager eventManager)
		{
			this.eventManager = eventManager;
			CorrelationId = Guid.NewGuid().ToString();
		}

		public void AcceptFailure(string reason)
		{
			ValidateTheScopeHasNotBeenClosedYet();

			Result = ScopeResult.Failure;
			Reason = reason;

			// Result and Reason are set before Close so the subclass can read them when it builds
			// its event.
			Close();
		}

		public void AcceptSuccess()
		{
			ValidateTheScopeHasNotBeenClosedYet();

			Result = ScopeResult.Success;
			Reason = string.Empty;

			Close();
		}

		public void Accept(Result result)
		{
			if (result.Successful)
				AcceptSuccess();
			else
				AcceptFailure(result.ErrorMessage.OriginalValue);
		}

		private void ValidateTheScopeHasNotBeenClosedYet()
		{
			Validate.Precondition(Result == ScopeResult.Undefined, "Analytics scopes can only be closed once.");
		}

		public abstract void Open();

		protected abstract void Close();

		public void AcceptFailure(Exception error)
		{
			ValidateTheScopeHasNotBeenClosedYet();
			Result = ScopeResult.UncaughtFailure;
			// The full exception text, including the stack trace, becomes the reason.
			Reason = error.ToString();
			Close();
		}

		protected void SendEvent(IAnalyticsEvent evt)
		{
			// Wrapped in a lambda because the manager takes an event factory.
			eventManager.SendEvent(() => evt);
		}
	}

	public enum ScopeResult
	{
		Undefined,
		Success,
		Failure,
		/// <summary>An exception ended the operation (<see cref="AnalyticsScope.AcceptFailure(Exception)"/>).</summary>
		UncaughtFailure,
	}
}
