namespace Zenranix.Modeler.Storage
{
	/// <summary>
	/// None means the unit has no tree conflict.
	/// </summary>
	public enum TreeConflictType
	{
		None,
		ChangeDelete,
		DeleteChange,
		Move,
		DeleteResurrect,
		ResurrectDelete
	}
}
