/*
 * Defines analytics events for warning suppression, each giving an event type name and a string
 * dictionary of properties. The base class supplies an empty dictionary. One event reports a newly
 * added suppression rule through SuppressionRuleSummary, and the other reports whether app store
 * warnings are suppressed. SuppressionRuleSummary turns its error code, context and source into
 * the keys error_type, context and source, mapping the enum values to lower-case names.
 */
using System;
using Zenranix.Modeler.Analytics.Events;
using System.Collections.Generic;

namespace Zenranix.Modeler.Common.Suppressions.Analytics
{
	abstract class SuppressWarningAnalyticsEventBase : IAnalyticsEvent
	{
		public abstract string EventType { get; }

		public virtual Dictionary<string, string> ToDictionary()
		{
			return new Dictionary<string, string>();
		}
	}

	class AddSuppressionWarningAnalyticsEvent : SuppressWarningAnalyticsEventBase
	{
		private readonly SuppressionRuleSummary summary;

		public AddSuppressionWarningAnalyticsEvent(SuppressionRuleSummary summary)
		{
			this.summary = summary;
		}

		public override string EventType => "WARNING_SUPPRESSION_ADD";

		public override Dictionary<string, string> ToDictionary()
		{
			return summary.Serialize();
		}
	}

	class SuppressionAppStoreWarningAnalyticsEvent : SuppressWarningAnalyticsEventBase
	{
		private readonly bool isSuppressed;

		public SuppressionAppStoreWarningAnalyticsEvent(bool isSuppressed)
		{
			this.isSuppressed = isSuppressed;
		}

		public override string EventType => "WARNING_SUPPRESSION_ENABLE_APP_STORE";

		public override Dictionary<string, string> ToDictionary()
		{
			// The boolean is written as the lower-case string true or false, for example enabled
			// mapped to false.
			return new Dictionary<string, string> { { "enabled", (isSuppressed ? "true" : "false") } };
		}
	}

	public class SuppressionRuleSummary
	{
		private string ErrorCode { get; }

		private SuppressionSummaryContext Context { get; }

		private SuppressionSummarySource Source { get; }

		public SuppressionRuleSummary(string errorCode, SuppressionSummaryContext context, SuppressionSummarySource source)
		{
			ErrorCode = errorCode;
			Context = context;
			Source = source;
		}

		/// <summary>
		/// Throws InvalidOperationException when context or source is not one of the mapped values.
		/// For example, Module with Menu gives context "module" and source "menu".
		/// </summary>
		public Dictionary<string, string> Serialize()
		{
			return new Dictionary<String, String>
			{
				{ "error_type", ErrorCode },
				{ "context", SerializeContext() },
				{ "source", SerializeSource()	}
			};
		}

		/// <summary>
		/// Each enum value maps to a fixed lower-case word; any other value throws rather than
		/// emitting an unknown string.
		/// </summary>
		private string SerializeContext()
		{
			switch (Context)
			{
				case SuppressionSummaryContext.Document: return "document";
				case SuppressionSummaryContext.Module: return "module";
				case SuppressionSummaryContext.Project: return "project";
				default: throw new InvalidOperationException("Not a recognized SuppressionSummaryContext");
			}
		}

		private string SerializeSource()
		{
			switch (Source)
			{
				case SuppressionSummarySource.Form: return "form";
				case SuppressionSummarySource.Menu: return "menu";
				default: throw new InvalidOperationException("Not a recognized SuppressionSummarySource");
			}
		}
	}
}
