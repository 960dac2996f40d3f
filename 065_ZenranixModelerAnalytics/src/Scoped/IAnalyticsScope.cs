/*
 * Contract for ending a correlated analytics scope with success, a failure reason, an exception or
 * a Result.
 */
using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Analytics.Scoped
{
	public interface IAnalyticsScope
	{
		string CorrelationId { get; }

		void AcceptFailure(Exception error);

		void AcceptFailure(string reason);

		void AcceptSuccess();

		void Accept(Result result);
	}
}
