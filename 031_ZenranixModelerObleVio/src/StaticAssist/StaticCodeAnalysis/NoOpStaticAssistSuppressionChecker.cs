using Zenranix.Modeler.Core;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis {
	/// <summary>
	/// Returns no suppression whatsoever. Used when a suppression checker is requested but there isn't a current project.
	/// </summary>
	class NoOpStaticAssistSuppressionChecker : IStaticAssistSuppressionChecker {
		/// <summary>
		/// Nothing is ever suppressed, so every problem and every location passes through
		/// unchanged.
		/// </summary>
		public bool IsSuppressed(StaticCodeAnalysisProblem problem) => false;
		
		/// <summary>
		/// Nothing to load; this checker has no project settings to read.
		/// </summary>
		public void LoadSettings(IProject project) { }

		public StaticCodeAnalysisProblem FilterLocations(StaticCodeAnalysisProblem p) => p;

		public bool IsBestPracticeSuppressed(string code) => false;
	}
}
