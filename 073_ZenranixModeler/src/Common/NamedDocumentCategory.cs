namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// A category that document types are grouped under (in the "add document" menus): its name and
	/// the weight that orders it among the others, lightest first.
	/// </summary>
	public class NamedDocumentCategory : INamedDocumentCategory
	{
		public NamedDocumentCategory(string name, float weight)
		{
			Name = name;
			Weight = weight;
		}

		public string Name { get; }

		public float Weight { get; }

		public override string ToString() => Name;
	}
}
