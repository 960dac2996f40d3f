namespace Zenranix.Modeler.DomainModels
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel;

	using Zenranix.Modeler.Utility.Filters;
	using Zenranix.Modeler.Utility;
	using System.Drawing.Imaging;

	using Zenranix.Modeler.Utility.Formatter;
	using TypeSystem;

	/// <summary>
	/// Enum EventType
	/// </summary>
	public enum EventType
	{
		/// <summary>
		/// The create
		/// </summary>
		Create,

		/// <summary>
		/// The commit
		/// </summary>
		Commit,

		/// <summary>
		/// The delete
		/// </summary>
		Delete,

		/// <summary>
		/// The roll back
		/// </summary>
		[Description("Rollback")]
		RollBack
	}
}
