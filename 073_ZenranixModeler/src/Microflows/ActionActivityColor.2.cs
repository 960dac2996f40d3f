/*
 * Colors for action activities; Default is first and thus the zero value.
 */
namespace Zenranix.Modeler.Microflows
{
	public enum ActionActivityColor
	{
		Default,
		Blue,
		Gray,
		Green,
		LightBlue,
		Orange,
		Purple,
		Red,
		Yellow
	}
}
