namespace Zenranix.Modeler.DomainModels
{
	/// <summary>
	/// This enum defines values for deletingbehavior
	/// </summary>
	public enum DeletingBehavior
	{
		/// <summary>
		/// Delete the object and follow all references.
		/// </summary>
		DeleteMeAndReferences = 0,

		/// <summary>
		/// Delete the object but keep all references.
		/// </summary>
		DeleteMeButKeepReferences = 1,

        /// <summary>
        /// Delete the object only if there are no referring objects.
        /// </summary>
        DeleteMeIfNoReferences = 2,
    }
}
