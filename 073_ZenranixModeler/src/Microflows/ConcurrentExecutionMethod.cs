/*
 * Two internal choices: ErrorMessage, the zero default, or Microflow.
 */
namespace Zenranix.Modeler.Microflows
{
	internal enum ConcurrentExecutionMethod
	{
		ErrorMessage,
		Microflow
	}
}
