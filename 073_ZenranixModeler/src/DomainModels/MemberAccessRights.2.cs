namespace Zenranix.Modeler.DomainModels
{
	using System;
	using System.ComponentModel;

	/// <summary>
	/// Enum MemberAccessRights for security matrix
	/// </summary>
	public enum MemberAccessRights
	{
		/// <summary>
		/// No rights
		/// </summary>
		[Description("-")]
		None = 0x0,

		/// <summary>
		/// Only read rights
		/// </summary>
		[Description("Read")]
		ReadOnly = 0x1,

		/// <summary>
		/// Both read and write rights
		/// </summary>
		[Description("Read, Write")]
		ReadWrite = 0x2,
	}
}
