/*
 * Analyzes a set of microflows and returns how their parameters are used.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.WebUI.MicroflowAnalysis
{
	public interface IMicroflowAnalyzer
	{
		IEnumerable<MicroflowParameterUsage> Analyze(IEnumerable<IMicroflow> microflows);
	}
}
