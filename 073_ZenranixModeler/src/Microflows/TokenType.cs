/*
 * Token kinds; Unrecognized is zero, so it is the default value.
 */
namespace Zenranix.Modeler.Microflows
{
	public enum TokenType
	{
		Unrecognized,
		Keyword,
		Placeholder
	}
}
