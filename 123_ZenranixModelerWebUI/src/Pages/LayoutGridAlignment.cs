/*
 * Layout grid alignment: None (default value), Start, Center or End.
 */
namespace Zenranix.Modeler.WebUI.Pages
{
	public enum LayoutGridAlignment
	{
		None,
		Start,
		Center,
		End,
	}
}
