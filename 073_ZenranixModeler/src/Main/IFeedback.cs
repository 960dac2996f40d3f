/*
 * Feedback message with editable subject and details; Send returns a bool.
 */
namespace Zenranix.Modeler.Main
{
	public interface IFeedback
	{
		bool Send();

		string Subject { get; set; }
		string Details { get; set; }
	}
}
