/*
 * Reports the current UTC time as milliseconds since the Unix epoch.
 */
using System;

using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Analytics;

[Service]
public class TimestampProvider : ITimestampProvider
{
	public long Now => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
}
