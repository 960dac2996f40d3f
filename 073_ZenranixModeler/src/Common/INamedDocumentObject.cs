namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// A document object that has a name.
	/// </summary>
	public interface INamedDocumentObject : IDocumentObject, Zenranix.Modeler.Utility.INamedObject
	{
	}
}
