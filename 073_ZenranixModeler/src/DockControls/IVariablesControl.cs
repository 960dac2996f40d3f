namespace Zenranix.Modeler.DockControls
{
	/// <summary>
	/// The debugger's variables tool window, as the main form hands it out.
	/// </summary>
	public interface IVariablesControl
	{
	}
}
