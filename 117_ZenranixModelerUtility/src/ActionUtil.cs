/*
 * Declares a static utility class that holds only a per-class logger.
 */
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Utility
{
	public static class ActionUtil
	{
		private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
	}
}
