/*
 * Three kinds of feedback: an issue, an idea or a question.
 */
namespace Zenranix.Modeler.Main
{
	public enum FeedbackType
	{
		Issue,
		Idea,
		Question
	}
}
