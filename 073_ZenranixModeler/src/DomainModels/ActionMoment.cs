namespace Zenranix.Modeler.DomainModels
{
	/// <summary>
	/// Enum ActionMoment
	/// </summary>
	public enum ActionMoment
	{
		/// <summary>
		/// The before
		/// </summary>
		Before,

		/// <summary>
		/// The after
		/// </summary>
		After
	}
}
