namespace Zenranix.Modeler.JavaActions
{
	/// <summary>
	/// The obsolete Java actions settings part, kept so older projects load.
	/// </summary>
	public interface IOldJavaActionsSettings
	{
	}
}
