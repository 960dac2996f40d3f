namespace Zenranix.Modeler.DomainModels
{
	using System.ComponentModel;

	/// <summary>
	/// Identifies multiplicity.
	/// </summary>
	public enum MultiplicityType
	{
		/// <summary>
		/// Represents [1 - 1]
		/// </summary>
		[Description("[1 - 1]")]
		OneToOne,

		/// <summary>
		/// Represents [1 - *]
		/// </summary>
		[Description("[1 - *]")]
		OneToMany,

		/// <summary>
		/// Represents [* - *]
		/// </summary>
		[Description("[* - *]")]
		ManyToMany,
	}
}
