/*
 * Analytics event recording that a page was opened. The constructor captures whether the open was
 * the initial one, the current mode and whether design mode is available, and it hashes the
 * document id straight away. ToDictionary then turns these into string pairs under the OPEN_PAGE
 * type.
 */
namespace Zenranix.Modeler.WebUI.Analytics
{
	using System;
	using System.Collections.Generic;
	using Zenranix.Modeler.Analytics.Events;
	using Zenranix.Modeler.Utility;

	public class OpenPageAnalyticsEvent : IAnalyticsEvent
	{
		private readonly bool designModeAvailable;

		private readonly string documentId;

		private readonly bool initial;

		private readonly bool designMode;

		public OpenPageAnalyticsEvent(Guid documentId, bool initial, bool designMode, bool designModeAvailable)
		{
			this.initial = initial;
			this.designMode = designMode;
			this.designModeAvailable = designModeAvailable;

			// Only the SHA-256 hash of the Guid's string form is kept, so the raw document id
			// never reaches the event payload.
			this.documentId = HashUtil.CreateSHA256Hash(documentId.ToString());
		}

		public string EventType => "OPEN_PAGE";

		public Dictionary<string, string> ToDictionary()
		{
			// Booleans become the lowercase strings "true" or "false", and a false designMode is
			// reported as "structure_mode".
			return new Dictionary<string, string>
			{
				{ "initial", initial ? "true" : "false" },
				{ "mode", designMode ? "design_mode" : "structure_mode" },
				{ "design_mode_available", designModeAvailable ? "true" : "false" },
				{ "document_id", documentId }
			};
		}
	}
}
