/*
 * Service that returns the system clock's current UTC time behind IDateTimeProvider.
 */
using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UserManagement
{
	[Service]
	internal class DateTimeProvider : IDateTimeProvider
	{
		public DateTime UtcNow => DateTime.UtcNow;
	}
}
