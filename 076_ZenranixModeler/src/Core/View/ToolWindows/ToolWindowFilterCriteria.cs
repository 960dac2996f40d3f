/*
 * Performs a case-insensitive substring test for tool-window filtering. An empty filter matches
 * any non-empty target, while a null or empty target matches only a filter equal to it.
 */
using System;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	internal static class ToolWindowFilterCriteria
	{
		public static bool IsMatch(string target, string filterText)
		{
			if (String.IsNullOrEmpty(target))
			{
				return target == filterText;
			}
			return String.IsNullOrEmpty(filterText) || target.IndexOf(filterText, StringComparison.OrdinalIgnoreCase) >= 0;
		}
	}
}
