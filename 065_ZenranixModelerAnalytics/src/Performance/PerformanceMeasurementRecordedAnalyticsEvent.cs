/*
 * Records a named duration measurement with optional context, size and subtask timings, and
 * flattens it into string fields. The context and the subtask list are written as JSON.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Analytics.Performance
{
	[UsedImplicitly]
	public sealed class PerformanceMeasurementRecordedAnalyticsEvent : IAnalyticsEvent
	{
		private readonly string name;
		private readonly ulong duration;
		private readonly IReadOnlyDictionary<string, string>? context;
		private readonly ulong? size;
		private readonly IReadOnlyList<SubTaskMeasurement>? subTasks;

		/// <summary>
		/// Camel-case names and the omission of null properties apply to the SubTaskMeasurement
		/// records; dictionary keys in context are written as they are.
		/// </summary>
		private readonly JsonSerializerOptions jsonSerializerOptions = new()
		{
			PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
			DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
		};

		public PerformanceMeasurementRecordedAnalyticsEvent(
			string name,
			ulong duration,
			IReadOnlyDictionary<string, string>? context = null,
			ulong? size = null,
			IReadOnlyList<SubTaskMeasurement>? subTasks = null
		)
		{
			// A null or empty name is rejected here, so every event carries a non-empty name.
			if (name == null) throw new ArgumentNullException(nameof(name));
			if (name.Length == 0) throw new ArgumentException("The value cannot be an empty string.", nameof(name));

			this.name = name;
			this.duration = duration;
			this.context = context;
			this.size = size;
			this.subTasks = subTasks;
		}

		public string EventType => "PERFORMANCE_MEASUREMENT_RECORDED";

		public Dictionary<string, string?> ToDictionary()
		{
			// Keys come from nameof, giving "name", "duration", "context" and "size". A null size
			// becomes a null value, while a null context or subtask list serializes to the text
			// "null".
			return new()
			{
				[nameof(name)] = name,
				[nameof(duration)] = duration.ToString(CultureInfo.InvariantCulture),
				[nameof(context)] = JsonSerializer.Serialize(context, jsonSerializerOptions),
				[nameof(size)] = size?.ToString(CultureInfo.InvariantCulture),
				["subtasks"] = JsonSerializer.Serialize(subTasks, jsonSerializerOptions)
			};
		}

		/// <summary>
		/// Serialized as, for example, {"name":"Load","duration":12} when Timestamp is null.
		/// </summary>
		public record SubTaskMeasurement(
			[UsedImplicitly] string Name,
			ulong Duration,
			ulong? Timestamp = null
		);
	}
}
