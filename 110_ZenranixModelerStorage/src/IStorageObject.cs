namespace Zenranix.Modeler.Storage
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;

	/// <summary>
	/// Base interface for extending with serialization support for models.
	/// </summary>
	public interface IStorageObject
	{
		/// <summary>
		/// The unit table, the containment checks and the duplicate checks all rely on this ID.
		/// </summary>
		Guid ID { get; set; }

		/// <summary>
		/// <c>True</c> if this storage object has a specific ID that is known a priori,
		/// and therefore must get that ID in model conversion.
		/// </summary>
		bool HasSpecificID { get; }

		/// <summary>
		/// Text shown for the object in the debugger.
		/// </summary>
		string DebuggerDisplay { get; }

		/// <summary>
		/// Provides a collection of all (recursive) objects that are contained in the unit (including units that
		/// are contained in the unit).
		/// </summary>
		IEnumerable<TChild> GetAllStorageObjects<TChild>() where TChild : class, IStorageObject;
	}
}
