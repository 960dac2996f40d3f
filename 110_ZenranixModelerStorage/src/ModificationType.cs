namespace Zenranix.Modeler.Storage
{
	/// <summary>
	/// Kinds of change made to an object.
	/// </summary>
	public enum ModificationType
	{
		Change,
		Move,
		Delete,
		Use
	}

	public enum RetentionType
	{
		/// <summary>
		/// Order from most kept to least kept after the first value; the comments on each value say
		/// what survives save and copy.
		/// </summary>
		Conversion, // not currently supported
    
		DesignTime, // at save and copy, this object gets to stay (unless contained by an object that is not persistable)
		Normal, // at save, this object gets to stay, but at copy it doesn't
		Runtime, // at save and copy, this object doesn't get to stay
	}
}
