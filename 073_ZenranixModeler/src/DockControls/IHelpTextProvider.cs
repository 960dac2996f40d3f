namespace Zenranix.Modeler.DockControls
{
	/// <summary>
	/// Written from its callers: a selection that carries help texts for its properties. The
	/// properties pane shows the property grid's help area only for such a selection.
	/// </summary>
	public interface IHelpTextProvider
	{
	}
}
