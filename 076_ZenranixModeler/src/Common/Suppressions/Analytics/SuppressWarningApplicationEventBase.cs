/*
 * Base for suppression analytics events: subclasses supply the type key, and the payload is an
 * empty dictionary unless overridden.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Common.Suppressions.Analytics
{
	internal abstract class SuppressWarningApplicationEventBase : IApplicationEvent
	{
		public abstract string ApplicationEventType { get; }

		public virtual Dictionary<string, string> ToDictionary()
		{
			return new Dictionary<string, string>();
		}
	}
}
