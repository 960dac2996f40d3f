namespace Zenranix.Modeler.Microflows
{
	/// <summary>
	/// Common base of IUseVariable (old style) and IUseVariables; UseVariablesUtil reads and renames
	/// the variables of either kind through it.
	/// </summary>
	public interface IUseVariableBase
	{
	}
}
