namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// The kind of structure a mapping reads or writes.
	/// </summary>
	public enum MappingType
	{
		Xml,
		Json,
		Entity,
		RestMessageTemplate
	}
}
