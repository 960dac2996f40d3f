#region Using
namespace Zenranix.Modeler.Storage
{
	#endregion

	/// <summary>
	/// The kind of properties can be classified into those that have storage level containment relationship with its parent, and
	/// pointers. The <tt>StorageType</tt> model enumeration describes how the property is stored. 
	/// </summary>
	/// <remarks><para>Containment</para>
	/// <para>If a property is a containment property, it is stored "inline" with all its properties. For example, this means that
	/// when you store an entity that contains a list of attributes, this same entity will have its contained attributes stored
	/// inside the entire entity. </para><para>Pointer</para>
	/// <para>If a property is a pointer, it is stored with its identification only and the contents of the property will have to be
	/// retrieved separately. Pointers are used for all (meta)model associations unless acceptable alternatives are available (e.g.
	/// the use of containment for the page widgets)</para></remarks>
	public enum StorageType
	{
        /// <summary>
		///  Serializes the object completely and inline with its containment unit. The object is not stored in the
		///  database.
        /// </summary>
		Containment,
        /// <summary>
		///  Creates a reference to the id of the object. Only the pointer id is serialized and the actual contents of
		///  the property is stored in the database table.
        /// </summary>
		Pointer,

		// Other names the model classes give their pointer properties (all on "...Pointer" properties):
		// they are stored as pointers.
		AppInternalSoft = Pointer,
		ByName = Pointer,
		Composition = Pointer,
		ConnectedObject = Pointer,
		Container = Pointer,
		Document = Pointer,
		Embedded = Pointer,
		ID = Pointer,
		Id = Pointer,
		InternalReference = Pointer,
		LocalInternal = Pointer,
		Reference = Pointer,
		SameModel = Pointer
	}
}
