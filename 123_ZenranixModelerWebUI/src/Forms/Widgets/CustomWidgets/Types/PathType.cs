/*
 * Path kinds for custom widget types: none, a reference, or a reference set.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types
{
	public enum PathType
	{
		None,
		Reference,
		ReferenceSet,
	}
}
