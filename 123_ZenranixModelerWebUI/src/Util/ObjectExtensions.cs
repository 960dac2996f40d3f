/*
 * Adds a NotNull extension that validates a reference and returns it for chaining.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Util
{
	static class ObjectExtensions
	{
		public static T NotNull<T>([CanBeNull] this T str) where T : class
		{
			Validate.ArgumentNotNull(str, nameof(str));
			return str;
		}
	}
}
