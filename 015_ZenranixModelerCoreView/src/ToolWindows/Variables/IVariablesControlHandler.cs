using Eto.Forms;

namespace Zenranix.Modeler.Core.View.ToolWindows.Variables
{
	/// <summary>
	/// The platform handler of the debugger's variables tool window (VariablesControl).
	/// </summary>
	public interface IVariablesControlHandler : Panel.IHandler
	{
	}
}
