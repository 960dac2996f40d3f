/*
 * Writes informational and error messages, each with optional details.
 */
namespace Zenranix.Modeler.Integration
{
	public interface ILogger
	{
		void Info(string message, string details = null);

		void Error(string message, string details = null);
	}
}
