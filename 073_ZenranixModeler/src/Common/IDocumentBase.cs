using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// What every document of the project is: a storage unit and a document object. IDocument and
	/// the other document kinds build on it; the project and the editors pass documents as this.
	/// </summary>
	public interface IDocumentBase : IStorageUnit, IDocumentObject
	{
	}
}
