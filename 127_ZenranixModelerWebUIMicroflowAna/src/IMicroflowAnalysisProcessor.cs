/*
 * Turns a stateful microflow call into its analyzed context, with cache resets.
 */
namespace Zenranix.Modeler.WebUI.MicroflowAnalyzer;

public interface IMicroflowAnalysisProcessor
{
	void ClearLocalCache();
	void ResetCaches();

	StatefulMicroflowContext Process(StatefulMicroflowCall work);
}
