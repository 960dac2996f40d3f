/*
 * End event that gives a string summary of its expression.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.Microflows
{
	public interface IEndEvent
	{
		string GetExpressionSummary();
	}
}
