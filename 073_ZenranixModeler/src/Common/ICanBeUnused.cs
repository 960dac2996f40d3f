namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// A model element, other than the entities, attributes, associations and documents that are looked at per module,
	/// that the "unused items" search reports when nothing refers to it (FindUnusedItems collects them from the whole
	/// project).
	/// </summary>
	public interface ICanBeUnused : IDocumentObject, IIdentifiable
	{
	}
}
