/*
 * Pairs an event's metadata with its details, and offers UTF-8 byte counting and truncation for
 * content strings.
 */
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Analytics
{
	public class AnalyticsEvent
	{
		public AnalyticsEvent(IMetadata metadata, IAnalyticsEvent eventDetails)
		{
			Metadata = metadata;
			EventDetails = eventDetails;
		}

		public IMetadata Metadata { get; }

		/// <summary>
		///     The actual content of the analytics event created by the service in the Modeler.
		/// </summary>
		public IAnalyticsEvent EventDetails { get; }
	}

	public static class AnalyticsEventContentUtil
	{
		private static readonly System.Text.Encoding encoding = System.Text.Encoding.UTF8;
		public static int GetContentSizeInBytes(string content)
		{
			return encoding.GetByteCount(content);
		}

		/// <summary>
		/// Returns content unchanged when its UTF-8 size fits within byteCount; otherwise it
		/// decodes only the first byteCount bytes, so "abcdef" with a limit of 4 becomes "abcd".
		/// </summary>
		public static string LimitContentByLength(string content, int byteCount)
		{
			if (GetContentSizeInBytes(content) <= byteCount)
			{
				return content;
			}

			var bytes = encoding.GetBytes(content);
			return encoding.GetString(bytes, 0, byteCount);
		}
	}
}
