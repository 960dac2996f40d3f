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
		ResurrectDelete,

		// The names the merge algorithm, the status items and the status panel give the same values
		// (the value is stored as a number in the TreeConflict column, so the names share it).
		UnitRemovedInHead = ChangeDelete,
		ModifyDelete = ChangeDelete,
		DeleteEdit = ChangeDelete,
		AddDelete = ChangeDelete,
		LocalState = ChangeDelete,
		ContentsInNewLocation = ChangeDelete,
		UnitAddedInHeadAndRemovedInMine = DeleteChange,
		DeleteModify = DeleteChange,
		DeleteAdd = DeleteChange,
		IncomingState = DeleteChange,
		ContentsInOldLocation = DeleteChange,
		UnitChangedContainerInMineAndHead = Move,
		DeleteMove = Move,
		ContainerAddedInHeadAndRemovedInMine = DeleteResurrect,
		AddEdit = DeleteResurrect,
		ContainerChangedInMineAndRemovedInHead = ResurrectDelete,
		DeleteAddEdit = ResurrectDelete
	}
}
