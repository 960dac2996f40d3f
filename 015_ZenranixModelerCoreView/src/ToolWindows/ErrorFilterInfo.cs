using System.Collections.Generic;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	/// <summary>
	/// The result of one filter pass over the active problems: the rows the error list shows and
	/// the counts its toolbar labels show.
	/// </summary>
	internal class ErrorFilterInfo
	{
		public ErrorFilterInfo(IEnumerable<ProblemViewModel> filteredProblems, int errorCount, int warningCount, int deprecationCount, int suppressionCount)
		{
			FilteredProblems = filteredProblems;
			ErrorCount = errorCount;
			WarningCount = warningCount;
			DeprecationCount = deprecationCount;
			SuppressionCount = suppressionCount;
		}

		public IEnumerable<ProblemViewModel> FilteredProblems { get; }

		public int ErrorCount { get; }

		public int WarningCount { get; }

		public int DeprecationCount { get; }

		public int SuppressionCount { get; }
	}
}
