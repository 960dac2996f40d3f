using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.MicroflowAnalyzer.Util;
using Zenranix.Modeler.WebUI.MicroflowAnalysis;


namespace Zenranix.Modeler.WebUI.MicroflowAnalyzer
{
	/// <summary>
	/// Analyzes microflow parameters and how they are used accross microflows.
	/// </summary>
	[ServiceAttribute]
	public class MicroflowAnalyzer : IMicroflowAnalyzer
	{
		private readonly IMicroflowAnalysisProcessor microflowAnalysisProcessor;

		public MicroflowAnalyzer (IMicroflowAnalysisProcessor microflowAnalysisProcessor)
		{
			this.microflowAnalysisProcessor = microflowAnalysisProcessor;
		}

		/// <summary>
		/// Analyze given microflows
		/// </summary>
		/// <param name="microflows">List of microflows to be analyzed</param>
		public IEnumerable<MicroflowParameterUsage> Analyze(IEnumerable<IMicroflow> microflows)
		{
			try {
				// Microflows are analysed in parallel; each gets its own resolve cache scope.
				return microflows.AsParallel().Select(microflow =>
					ResolveCache.Instance.WithCache(null, () => {
						try {
							// The processor's local cache is cleared before each microflow so
							// results from an earlier root do not carry over.
							microflowAnalysisProcessor.ClearLocalCache ();
							var context = microflowAnalysisProcessor.Process(StatefulMicroflowCall.ForMicroflowCalledFromUI(microflow.Cast<MicroflowBase>()));

							return new MicroflowParameterUsage(microflow, context.FollowedAssociations);
						} catch (TooComplexToAnalyzeException) {
							// Couldn't analyse -> return microflow without any associations found. Otherwise, it might not be loaded at all while searching.
							return new MicroflowParameterUsage(microflow);
						}
					})
				).ToArray();
			} finally {
				microflowAnalysisProcessor.ResetCaches ();
			}
		}
	}
}
