namespace Zenranix.Modeler.WebUI.MicroflowAnalyzer;

public interface IMicroflowStateHandling
{
	/// <summary>
	/// Determines the stateful parameters and additional data for the microflow call context.
	/// Mutates the context in place.
	/// </summary>
	/// <param name="context">The microflow context to analyze.</param>
	void DetermineStateHandling(StatefulMicroflowContext context);
}
